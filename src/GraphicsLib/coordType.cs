namespace GraphicsLib
{
	/// <summary>
	/// The X-axis coordinate kind used when laying out a chart.
	/// </summary>
	public enum coordType
	{
		MIN,
		DAY,
		MINS
	}
}
