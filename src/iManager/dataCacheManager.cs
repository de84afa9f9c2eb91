using System.Collections.Generic;
using iManager;
using virtualMachine;

namespace iManager
{
	/// <summary>
	/// Single shared store of per-indicator caches, keyed by indicator name.
	/// </summary>
	public class dataCacheManager
	{
		public static readonly dataCacheManager Instance = new dataCacheManager();
		private dataCacheManager()
		{
		}
		private Dictionary<string, tdataCache> _dataCache = new Dictionary<string, tdataCache>();
		public void resetCache(string indiName)
		{
		}
		public dataCache getCache(string indiName)
		{
			return null;
		}
		public int getStockInx(string indiName)
		{
			return 0;
		}
		public int getHisCount(string indiName)
		{
			return 0;
		}
		public int getDayCount(string indiName)
		{
			return 0;
		}
		public int getCycleType(string indiName)
		{
			return 0;
		}
		public string getMarketCode(string indiName)
		{
			return null;
		}
		/// <summary>
		/// Optional arguments default to -1, or null for the market code.
		/// </summary>
		public void setCache(string indiName, dataCache cache, 
			int cycleType = -1, int stockInx = -1, 
			int HisCount = -1, int dayCount = -1, 
			string sMarketCode = null)
		{
		}
		public void resetAllCache()
		{
		}
	}
}
