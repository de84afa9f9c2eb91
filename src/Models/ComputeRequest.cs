namespace Models
{
    /// <summary>
    /// 一次指标计算的请求和结果，按指标名记在 IndicatorStore 里
    /// </summary>
    public class ComputeRequest
    {
        public string IndicatorName;
        public PublicLib.Struct.CycleType Cycle;
        public float[] Args;
        public PublicLib.outputLines Result;
    }
}
