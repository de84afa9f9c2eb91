namespace IndicatorCalculation
{
    using iManager;
    using PublicLib;

    internal class IndicatorEngine
    {
        public IndicatorEngine()
        {
        }

        public void Refresh()
        {
        }

        public void Initialize()
        {
        }

        /// <summary>
        /// Takes icontent by ref, so the caller's reference may be replaced.
        /// </summary>
        public void Compute(Formular_Kind kind, ref indicatorContent icontent)
        {
        }

        public void SaveIndicator(string str, Formular_Kind kind, ref indicatorContent icontent)
        {
        }

        public void Update(Formular_Kind kind, ref indicatorContent icontent)
        {
        }

        public void Recalculate(Formular_Kind kind, ref indicatorContent icontent)
        {
        }
    }
}
