/*
 * Keeps one process-wide registry of indicator definitions, compute requests and user indicators,
 * each in a dictionary keyed by a string id. Callers reach it only through the static Instance,
 * because the constructor is private. Indicators of every kind share one map keyed by name_id, and
 * lookups by kind filter that map.
 */
namespace IndicatorCache
{
    using iManager;
    using Models;
    using PublicLib;
    using System.Collections.Generic;

    internal class IndicatorStore
    {
        private System.Collections.Generic.Dictionary<string, indicatorContent> indicators;
        private Dictionary<string, ComputeRequest> entries;
        public readonly Dictionary<string, userIndicatorContent> userIndicators = new Dictionary<string, userIndicatorContent>();
        /// <summary>
        /// Created once when the type initializes. The field is typed object, so each user must
        /// cast it back to IndicatorStore.
        /// </summary>
        public static readonly object Instance = new IndicatorStore();

        private IndicatorStore()
        {
            this.indicators = new Dictionary<string, indicatorContent>();
            this.entries = new Dictionary<string, ComputeRequest>();
        }

        /// <summary>
        /// Builds a fresh dictionary, so callers can add or remove keys without touching the store.
        /// The indicator objects are the same instances held here, though, so edits to them show up
        /// in the store. Null values are skipped.
        /// </summary>
        public Dictionary<string, indicatorContent> GetIndicators(Formular_Kind kind)
        {
            Dictionary<string, indicatorContent> result = new Dictionary<string, indicatorContent>();
            foreach (KeyValuePair<string, indicatorContent> pair in this.indicators)
                if (pair.Value != null && pair.Value.kind == kind)
                    result.Add(pair.Key, pair.Value);
            return result;
        }

        public Dictionary<string, ComputeRequest> GetEntries(Formular_Kind kind)
        {
            return this.entries;
        }

        /// <summary>
        /// Succeeds only when the id is present, the stored value is non-null, its kind matches and
        /// its name_id equals the lookup id. A kind mismatch or a differing name_id returns false
        /// with icontent set to null.
        /// </summary>
        public bool TryGetIndicator(Formular_Kind kind, string id, out indicatorContent icontent)
        {
            System.Collections.Generic.Dictionary<string, indicatorContent> dictionary = this.indicators;
            if (dictionary == null)
            {
                icontent = null;
                return false;
            }
            if (dictionary.TryGetValue(id, out icontent))
            {
                if (icontent == null || icontent.kind != kind)
                {
                    icontent = null;
                    return false;
                }
                if (icontent.name_id == null)
                {
                    return false;
                }
                if (id != icontent.name_id)
                {
                    icontent = null;
                    return false;
                }
            }
            return icontent != null;
        }

        public bool TryGetUserIndicator(string id, out userIndicatorContent icontent)
        {
            return this.userIndicators.TryGetValue(id, out icontent);
        }

        public ComputeRequest FindEntry(Formular_Kind kind, string id)
        {
            ComputeRequest entry;
            return this.entries.TryGetValue(id, out entry) ? entry : null;
        }

        public void SetEntry(Formular_Kind kind, ComputeRequest entry)
        {
            this.entries[entry.IndicatorName] = entry;
        }

        /// <summary>
        /// 登记或替换一个指标
        /// </summary>
        public void SetIndicator(indicatorContent icontent)
        {
            this.indicators[icontent.name_id] = icontent;
        }
    }
}
