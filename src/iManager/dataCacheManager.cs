/*
 * Process-wide singleton keeping one entry per indicator name: the computed dataCache plus cycle
 * type, stock index, history and day counts and market code. For a name with no entry, the getters
 * return null for the data and market code and 0 for the numbers, so a stored 0 looks the same as
 * a missing entry. setCache merges into any existing entry, and resetCache or resetAllCache drop
 * entries. The dictionary has no locking of its own.
 */
using System.Collections.Generic;
using iManager;
using virtualMachine;

namespace iManager
{
	public class dataCacheManager
	{
		public static readonly dataCacheManager Instance = new dataCacheManager();
		private dataCacheManager()
		{
		}
		private Dictionary<string, tdataCache> _dataCache = new Dictionary<string, tdataCache>();
		public void resetCache(string indiName)
		{
			_dataCache.Remove(indiName);
		}
		public dataCache getCache(string indiName)
		{
			tdataCache cache;
			return _dataCache.TryGetValue(indiName, out cache) ? cache.data : null;
		}
		public int getStockInx(string indiName)
		{
			tdataCache cache;
			return _dataCache.TryGetValue(indiName, out cache) ? cache.istockIndex : 0;
		}
		public int getHisCount(string indiName)
		{
			tdataCache cache;
			return _dataCache.TryGetValue(indiName, out cache) ? cache.iHisCount : 0;
		}
		public int getDayCount(string indiName)
		{
			tdataCache cache;
			return _dataCache.TryGetValue(indiName, out cache) ? cache.iDayCount : 0;
		}
		public int getCycleType(string indiName)
		{
			tdataCache cache;
			return _dataCache.TryGetValue(indiName, out cache) ? cache.cycleType : 0;
		}
		public string getMarketCode(string indiName)
		{
			tdataCache cache;
			return _dataCache.TryGetValue(indiName, out cache) ? cache.sMarketCode : null;
		}
		/// <summary>
		/// Optional arguments default to -1, or null for the market code; those keep what was stored.
		/// </summary>
		public void setCache(string indiName, dataCache cache, 
			int cycleType = -1, int stockInx = -1, 
			int HisCount = -1, int dayCount = -1, 
			string sMarketCode = null)
		{
			// The existing entry, or the type's default for a new name, is loaded, changed and
			// written back under the name, so setCache(n, c, HisCount: 250) changes only the data
			// and the history count and keeps the other stored fields.
			tdataCache entry;
			_dataCache.TryGetValue(indiName, out entry);
			entry.data = cache;
			if (cycleType != -1) entry.cycleType = cycleType;
			if (stockInx != -1) entry.istockIndex = stockInx;
			if (HisCount != -1) entry.iHisCount = HisCount;
			if (dayCount != -1) entry.iDayCount = dayCount;
			if (sMarketCode != null) entry.sMarketCode = sMarketCode;
			_dataCache[indiName] = entry;
		}
		public void resetAllCache()
		{
			_dataCache.Clear();
		}
	}
}
