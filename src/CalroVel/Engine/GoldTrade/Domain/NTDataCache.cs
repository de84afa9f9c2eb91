/*
 * Reads and writes one indicator parameter at a time by its 1-based slot. The values are kept as a
 * float array for each name and cycle in IndicatorParams.
 */
using iManager;
using PublicLib.Struct;

namespace CalroVel.Engine.GoldTrade.Domain
{
    /// <summary>
    /// 指标参数：第 slot 个参数（从 1 起）按周期存取，范围 1 到 1000
    /// </summary>
    public static class NTDataCache
    {
        public class IndicatorSection
        {
            public decimal MinValue = 1;
            public decimal MaxValue = 1000;
        }

        public static object GetIndicatorParams(string name, int slot, CycleType cycle)
        {
            float[] args = IndicatorParams.Get(name, cycle);
            // A slot past the end of the stored array reads as 0f, and the value is returned
            // boxed.
            return slot - 1 < args.Length ? args[slot - 1] : 0f;
        }

        public static IndicatorSection GetIndicatorSection(string name, int slot)
        {
            // Returns a new section with the fixed range every time, whatever the name and slot.
            return new IndicatorSection();
        }

        public static void SetIndicatorParams(string name, int slot, CycleType cycle, decimal value)
        {
            float[] args = IndicatorParams.Get(name, cycle);
            // Short arrays are grown with zeros: with two stored values, setting slot 4 stores [a,
            // b, 0, v].
            if (args.Length < slot)
                System.Array.Resize(ref args, slot);
            args[slot - 1] = (float)value;
            IndicatorParams.Set(name, cycle, args);
        }
    }
}
