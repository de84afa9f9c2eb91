/*
 * Bundles one computation's value lists, its data point count and the parameter values used, and
 * can nest further caches of the same shape in quoteDataCache.
 */
using PublicLib;
using System.Collections.Generic;
using virtualMachine;
using IndicatorEngine;
using SessionStore;

namespace iManager
{
	public class dataCache
	{
		public virtualMachine.valueList[] midValues;
		public virtualMachine.valueList[] outValues;
		public virtualMachine.valueList[] tmpValues;
		public virtualMachine.valueList[] quoteValues;
		public int dataCount;
		public List<float> paramValues;
		public dataCache[] quoteDataCache;
	}
}
