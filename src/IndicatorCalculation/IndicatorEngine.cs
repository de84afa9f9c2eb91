/*
 * Works the shared IndicatorStore. It registers the built-in indicators with their default
 * arguments, resets or refills their argument values, and saves or fetches indicators by id. Every
 * method goes through the singleton store, so lookups find no built-in until Initialize has run.
 */
namespace IndicatorCalculation
{
    using iManager;
    using IndicatorCache;
    using System.Collections.Generic;
    using System.Linq;
    using PublicLib;

    internal class IndicatorEngine
    {
        public IndicatorEngine()
        {
        }

        private IndicatorStore Store
        {
            get { return (IndicatorStore)IndicatorStore.Instance; }
        }

        /// <summary>
        /// 各指标的参数回到默认值
        /// </summary>
        public void Refresh()
        {
            // Cloning keeps argValueSet a separate array, so later edits to the current values do
            // not change the defaults.
            foreach (indicatorContent icontent in Store.GetIndicators(Formular_Kind.normal).Values)
                icontent.argValueSet = (float[])icontent.argValueDef.Clone();
        }

        /// <summary>
        /// 登记内置指标
        /// </summary>
        public void Initialize()
        {
            int sort = 0;
            // Each built-in gets its sort value in enumeration order, zero minimums, maximums of
            // 1000 for every argument, and source text of the form Name(arg1,arg2).
            foreach (global::IndicatorEngine.IndicatorEvaluator.Builtin b in global::IndicatorEngine.IndicatorEvaluator.Builtins.Values)
            {
                Store.SetIndicator(new indicatorContent
                {
                    kind = Formular_Kind.normal, name_id = b.Name, name = b.Name, sort = sort++, isSystem = true, isMainGraphic = b.IsMain,
                    argCount = b.ArgNames.Length, argNames = b.ArgNames, argValueDef = b.Defaults, argValueSet = (float[])b.Defaults.Clone(),
                    argValueMin = new float[b.ArgNames.Length], argValueMax = Enumerable.Repeat(1000f, b.ArgNames.Length).ToArray(),
                    sourceCode = b.Name + "(" + string.Join(",", b.ArgNames) + ")", type = IndicatorComputeType.FTYPE_BOTH,
                });
            }
        }

        public void Compute(Formular_Kind kind, ref indicatorContent icontent)
        {
            indicatorContent stored;
            // Falls back to name when name_id is null. On a hit the caller's reference is replaced
            // by the stored object; otherwise it is left as passed.
            if (Store.TryGetIndicator(kind, icontent.name_id ?? icontent.name, out stored))
                icontent = stored;
        }

        public void SaveIndicator(string str, Formular_Kind kind, ref indicatorContent icontent)
        {
            icontent.kind = kind;
            icontent.name_id = str;
            Store.SetIndicator(icontent);
        }

        public void Update(Formular_Kind kind, ref indicatorContent icontent)
        {
            SaveIndicator(icontent.name_id ?? icontent.name, kind, ref icontent);
        }

        /// <summary>
        /// 参数取运行时改过的值，没改的用默认值
        /// </summary>
        public void Recalculate(Formular_Kind kind, ref indicatorContent icontent)
        {
            List<float> runtime = indicatorManager.getRuntimeIndicatorParam(icontent.name);
            // For example, argCount 3, runtime [5, NaN] and defaults [1,2,3] give [5,2,3]. A
            // missing list, a short list or a NaN entry all fall back to the default.
            for (int i = 0; i < icontent.argCount; i++)
                icontent.argValueSet[i] = runtime != null && i < runtime.Count && !float.IsNaN(runtime[i]) ? runtime[i] : icontent.argValueDef[i];
        }
    }
}
