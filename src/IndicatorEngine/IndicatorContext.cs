namespace IndicatorEngine
{
    /// <summary>
    /// The inputs an indicator run reads.
    /// </summary>
    public class IndicatorContext
    {
    }
}
