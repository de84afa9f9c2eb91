namespace GraphicsLib.trendBase
{
	/// <summary>
	/// One quote tick with last, previous close, ask, bid and volume.
	/// </summary>
	public struct QuoteData
	{
		public string quoteTime;
		public decimal last;
		public decimal lastClose;
		public decimal ask;
		public decimal bid;
		public long vol;
	}
}
