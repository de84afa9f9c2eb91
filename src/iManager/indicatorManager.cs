using PublicLib;
using System.Collections.Generic;
using IndicatorCalculation;
using IndicatorEngine;

namespace iManager
{
    /// <summary>
    /// Process-wide manager for indicator formulas, reached through Instance since the constructor
    /// is private.
    /// </summary>
    public class indicatorManager
	{
		static object objIndiCollSubtitle = new object();
		private static indicatorManager handle;
		private readonly IndicatorCalculation.IndicatorEngine indiColl;
		private IndicatorContext getIndicatorContext()
		{
			return null;
		}
		private string runtimeSymbolCode;
		private Q_Index lastStock;
		public static indicatorManager Instance
		{
			get
			{
				return null;
			}
		}
		private indicatorManager()
		{
		}
		public void saveProperUserDic()
		{
		}
		/// <summary>
		/// Fills cnt with the compiled content of the named formula of the given kind and reports
		/// success as the return value.
		/// </summary>
		public bool getIndicatorContent(Formular_Kind type, string name, out indicatorContent cnt)
		{
			cnt = default(indicatorContent);
			return true;
		}
		/// <summary>
		/// Same lookup as the overload above, but also takes the chart cycle.
		/// </summary>
		public bool getIndicatorContent(Formular_Kind type, string name, Struct.CycleType cycle, out indicatorContent cnt)
		{
			cnt = default(indicatorContent);
			return true;
		}
		/// <summary>
		/// Computes the named indicator over inputData into outLines; calcedAll is passed by ref so
		/// the caller sees whether every line was computed.
		/// </summary>
		public F_RESULT computeIndicatorNew(string name, cgDatas inputData, irConfig cfg, out outputLines outLines, ref bool calcedAll, Q_Index stockinfo, int hcjdCount, int iDayCount, Struct.CycleType cycleType)
		{
			outLines = default(outputLines);
			return null;
		}
		/// <summary>
		/// Overload keyed by a code name instead of stock info, history count, day count and cycle.
		/// </summary>
		public F_RESULT computeIndicatorNew(string name, cgDatas inputData, irConfig cfg, out outputLines outLines, string codeName, ref bool calcedAll)
		{
			outLines = default(outputLines);
			return null;
		}
		private F_RESULT runEvaluator(IndicatorEngine.IndicatorEvaluator profile,
			cgDatas source, ref indicatorContent content,
			irConfig cfg, ref bool calcedAll, Q_Index stockinfo,
			int hcjdCount, int iDayCount,
			Struct.CycleType cycleType)
		{
			return null;
		}
		private F_RESULT runEvaluatorByCode(IndicatorEngine.IndicatorEvaluator profile, cgDatas source, ref indicatorContent content, irConfig cfg, string codeName, ref bool calcedAll)
		{
			return null;
		}
		/// <summary>
		/// Compiles cnt in place, which is why it is passed by ref.
		/// </summary>
		public bool compile(ref indicatorContent cnt)
		{
			return true;
		}
		public List<string> getIndicatorValueNames(ref indicatorContent cnt)
		{
			return null;
		}
		public F_RESULT getDemandDataType(string indicatorName, out int demandDataType)
		{
			demandDataType = 0;
			return null;
		}
		public F_RESULT getDemandDataType(indicatorContent cnt, Formular_Kind kind, out int demandDataType)
		{
			demandDataType = 0;
			return null;
		}
		/// <summary>
		/// Stores a runtime override for one parameter of an indicator, addressed by its index.
		/// </summary>
		public static void changeRuntimeIndicatorParam(string indiName, int paramIndex, float value)
		{
		}
		/// <summary>
		/// Returns the runtime parameter values kept for the indicator.
		/// </summary>
		public static List<float> getRuntimeIndicatorParam(string indiName)
		{
			return null;
		}
		public static bool isDefaultLineName(int i, string name)
		{
			return true;
		}
		public static Dictionary<string, userIndicatorContent> ProperUserDic
		{
			get
			{
				return null;
			}
		}
	}
}
