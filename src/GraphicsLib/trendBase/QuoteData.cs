namespace GraphicsLib.trendBase
{
	/// <summary>
	/// One quote tick with last, previous close, ask, bid and volume, and the nodes that show it.
	/// </summary>
	public struct QuoteData
	{
		public string quoteTime;
		public decimal last;
		public decimal lastClose;
		public decimal ask;
		public decimal bid;
		public long vol;
		public System.Collections.Generic.List<GraphicsNode> Nodes;
	}
}
