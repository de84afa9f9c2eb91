/*
 * Contract for a control that exposes description text and a value typed T.
 */
namespace CalroVel.Engine.GoldTrade.View.NTControl.NTQueryControl
{
	public interface IQControl<T>
	{
		string DescriptionText
		{
			get; set;
		}

		T Value
		{
			get; set;
		}
	}
}
