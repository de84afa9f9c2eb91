/*
 * One quote tick, with prices as decimal, the two volume counts as long and the date as int.
 */
namespace CalroVel.Engine.GoldTrade.View.NTControl
{
	public struct QuoteSnapshot
	{
		public string quoteTime;
		public decimal last;
		public decimal lastClose;
		public decimal ask;
		public decimal bid;
		public long vol;
		public long volume;
		public int date;
	}
}
