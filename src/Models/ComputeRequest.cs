namespace Models
{
    /// <summary>
    /// One indicator compute entry kept by IndicatorStore.
    /// </summary>
    public class ComputeRequest
    {
    }
}
