/*
 * Holds plain settings: an index range, a cache flag, a formula kind and a compute type.
 */
namespace iManager
{
    using PublicLib;

    public class irConfig
    {
        public int startIndex;
        public int endIndex;
        public bool saveCache;
        public Formular_Kind type;
        public IndicatorComputeType computeType;
    }
}
