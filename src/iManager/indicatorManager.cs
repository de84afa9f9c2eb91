/*
 * Lazily created singleton that serves indicator definitions from IndicatorStore, runs them
 * through one shared IndicatorEvaluator and records the output. A compute call looks the indicator
 * up, applies saved parameters when a cycle is given, lets runEvaluatorByCode store the computed
 * lines under the indicator's kind and name, and then reads them back for the caller; with
 * cfg.saveCache set they are also copied into dataCacheManager. User parameter sets are loaded
 * from userIndicators.xml on construction and written back by saveProperUserDic.
 */
using PublicLib;
using System.Collections.Generic;
using IndicatorCalculation;
using IndicatorEngine;

namespace iManager
{
    public class indicatorManager
	{
		static object objIndiCollSubtitle = new object();
		private static indicatorManager handle;
		private readonly IndicatorCalculation.IndicatorEngine indiColl;
		private IndicatorContext getIndicatorContext()
		{
			return new IndicatorContext();
		}
		private string runtimeSymbolCode;
		private Q_Index lastStock;
		/// <summary>
		/// If the constructor throws, for example on a malformed userIndicators.xml, handle stays
		/// null and the next access tries again.
		/// </summary>
		public static indicatorManager Instance
		{
			get
			{
				lock (objIndiCollSubtitle)
				{
					if (handle == null)
						handle = new indicatorManager();
					return handle;
				}
			}
		}
		/// <summary>
		/// The engine is initialised before the file is read, so a missing userIndicators.xml still
		/// leaves a usable manager.
		/// </summary>
		private indicatorManager()
		{
			indiColl = new IndicatorCalculation.IndicatorEngine();
			indiColl.Initialize();
			// 读入保存过的用户指标参数
			string file = System.IO.Path.Combine(文件夹位置配置.配置文件夹, "userIndicators.xml");
			if (!System.IO.File.Exists(file))
				return;
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			doc.Load(file);
			foreach (System.Xml.XmlElement node in doc.DocumentElement.ChildNodes)
			{
				userIndicatorContent user = new userIndicatorContent { name = node.GetAttribute("name"), args = new Dictionary<PublicLib.Struct.CycleType, float[]>() };
				// Each Args child is keyed through Enum.Parse on its cycle attribute, and its text
				// is parsed with the invariant culture to match what saveProperUserDic writes; an
				// unknown cycle or a bad number throws out of the constructor.
				foreach (System.Xml.XmlElement args in node.ChildNodes)
					user.args[(PublicLib.Struct.CycleType)System.Enum.Parse(typeof(PublicLib.Struct.CycleType), args.GetAttribute("cycle"))] =
						System.Array.ConvertAll(args.InnerText.Split(','), v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture));
				if (node.HasAttribute("all"))
					user.allCycleArgs = System.Array.ConvertAll(node.GetAttribute("all").Split(','), v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture));
				if (node.HasAttribute("colors"))
					user.outColor = System.Array.ConvertAll(node.GetAttribute("colors").Split(','), int.Parse);
				// A later element with the same name replaces the earlier one.
				ProperUserDic[user.name] = user;
			}
		}
		private static readonly IndicatorEvaluator evaluator = new IndicatorEvaluator();
		/// <summary>
		/// Holds parameter values by index for each indicator name and is only touched under a lock
		/// on itself.
		/// </summary>
		private static readonly Dictionary<string, List<float>> runtimeParams = new Dictionary<string, List<float>>();
		private static IndicatorCache.IndicatorStore Store
		{
			get { return (IndicatorCache.IndicatorStore)IndicatorCache.IndicatorStore.Instance; }
		}
		/// <summary>
		/// 用户指标参数写入配置文件夹的 userIndicators.xml
		/// </summary>
		public void saveProperUserDic()
		{
			// Writes the same layout the constructor reads back; null args, allCycleArgs or
			// outColor are left out of the element.
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			System.Xml.XmlElement root = doc.CreateElement("UserIndicators");
			doc.AppendChild(root);
			foreach (userIndicatorContent user in ProperUserDic.Values)
			{
				System.Xml.XmlElement node = doc.CreateElement("Indicator");
				node.SetAttribute("name", user.name);
				if (user.args != null)
					foreach (KeyValuePair<PublicLib.Struct.CycleType, float[]> args in user.args)
					{
						System.Xml.XmlElement cycle = doc.CreateElement("Args");
						cycle.SetAttribute("cycle", args.Key.ToString());
						cycle.InnerText = string.Join(",", System.Array.ConvertAll(args.Value, v => v.ToString(System.Globalization.CultureInfo.InvariantCulture)));
						node.AppendChild(cycle);
					}
				if (user.allCycleArgs != null)
					node.SetAttribute("all", string.Join(",", System.Array.ConvertAll(user.allCycleArgs, v => v.ToString(System.Globalization.CultureInfo.InvariantCulture))));
				if (user.outColor != null)
					node.SetAttribute("colors", string.Join(",", user.outColor));
				root.AppendChild(node);
			}
			// Creating the folder first keeps Save from failing when it does not exist yet.
			System.IO.Directory.CreateDirectory(文件夹位置配置.配置文件夹);
			doc.Save(System.IO.Path.Combine(文件夹位置配置.配置文件夹, "userIndicators.xml"));
		}
		public bool getIndicatorContent(Formular_Kind type, string name, out indicatorContent cnt)
		{
			return Store.TryGetIndicator(type, name, out cnt);
		}
		/// <summary>
		/// The copy's argValueSet starts as a clone of argValueDef, but the other arrays, such as
		/// argNames, are still shared with the stored content.
		/// </summary>
		public bool getIndicatorContent(Formular_Kind type, string name, PublicLib.Struct.CycleType cycle, out indicatorContent cnt)
		{
			if (!Store.TryGetIndicator(type, name, out cnt))
				return false;
			// 在副本上设参数，存着的指标不变
			cnt = new indicatorContent
			{
				kind = cnt.kind, name_id = cnt.name_id, name = cnt.name, sort = cnt.sort, isSystem = cnt.isSystem, isMainGraphic = cnt.isMainGraphic,
				argCount = cnt.argCount, argNames = cnt.argNames, argValueDef = cnt.argValueDef, argValueSet = (float[])cnt.argValueDef.Clone(),
				argValueMin = cnt.argValueMin, argValueMax = cnt.argValueMax, sourceCode = cnt.sourceCode, type = cnt.type,
			};
			// 参数依次取：用户为这个周期存的（或各周期共用的），运行时改的，默认的
			float[] saved = IndicatorParams.Saved(name, cycle);
			// A saved array replaces the parameters outright; otherwise the copy is passed by
			// reference to the engine's Recalculate, which may change it.
			if (saved != null)
				cnt.argValueSet = saved;
			else
				indiColl.Recalculate(type, ref cnt);
			return true;
		}
		/// <summary>
		/// outLines is assigned before any return so every path sets it, and a null cfg means the
		/// normal kind.
		/// </summary>
		public F_RESULT computeIndicatorNew(string name, cgDatas inputData, irConfig cfg, out outputLines outLines, ref bool calcedAll, Q_Index stockinfo, int hcjdCount, int iDayCount, PublicLib.Struct.CycleType cycleType)
		{
			outLines = new outputLines(null);
			indicatorContent content;
			if (!getIndicatorContent(cfg == null ? Formular_Kind.normal : cfg.type, name, cycleType, out content))
				return F_RESULT.RESULT_NO_SUCH_INDICATOR;
			F_RESULT result = runEvaluator(evaluator, inputData, ref content, cfg, ref calcedAll, stockinfo, hcjdCount, iDayCount, cycleType);
			if (result == F_RESULT.RESULT_SUCCESS)
			{
				outLines = Store.FindEntry(content.kind, name).Result;
				lastStock = stockinfo;
			}
			return result;
		}
		/// <summary>
		/// Uses the stored content without the per-cycle copy, and updates neither the entry's
		/// cycle nor lastStock.
		/// </summary>
		public F_RESULT computeIndicatorNew(string name, cgDatas inputData, irConfig cfg, out outputLines outLines, string codeName, ref bool calcedAll)
		{
			outLines = new outputLines(null);
			indicatorContent content;
			if (!getIndicatorContent(cfg == null ? Formular_Kind.normal : cfg.type, name, out content))
				return F_RESULT.RESULT_NO_SUCH_INDICATOR;
			F_RESULT result = runEvaluatorByCode(evaluator, inputData, ref content, cfg, codeName, ref calcedAll);
			if (result == F_RESULT.RESULT_SUCCESS)
				outLines = Store.FindEntry(content.kind, name).Result;
			return result;
		}
		private F_RESULT runEvaluator(IndicatorEngine.IndicatorEvaluator profile,
			cgDatas source, ref indicatorContent content,
			irConfig cfg, ref bool calcedAll, Q_Index stockinfo,
			int hcjdCount, int iDayCount,
			PublicLib.Struct.CycleType cycleType)
		{
			// With no stock, codeName is null, so when caching, any stored market code stays as it
			// was.
			F_RESULT result = runEvaluatorByCode(profile, source, ref content, cfg, stockinfo == null ? null : stockinfo.code, ref calcedAll);
			if (result == F_RESULT.RESULT_SUCCESS)
				Store.FindEntry(content.kind, content.name).Cycle = cycleType;
			return result;
		}
		/// <summary>
		/// 算出指标的全部线，记入 IndicatorStore；保存缓存时也记入 dataCacheManager
		/// </summary>
		private F_RESULT runEvaluatorByCode(IndicatorEngine.IndicatorEvaluator profile, cgDatas source, ref indicatorContent content, irConfig cfg, string codeName, ref bool calcedAll)
		{
			// A name the evaluator does not know fails as a compile error even if the store has a
			// definition for it.
			if (!profile.Knows(content.name))
				return F_RESULT.RESULT_COMPILE_FAILED;
			// Null bar data becomes an empty array, so Compute sees zero bars and a cached
			// dataCount is 0.
			q_dayBase[] bars = source.dayBases ?? new q_dayBase[0];
			outputLines lines = profile.Compute(content.name, bars, content.argValueSet);
			Store.SetEntry(content.kind, new Models.ComputeRequest { IndicatorName = content.name, Args = content.argValueSet, Result = lines });
			if (cfg != null && cfg.saveCache)
			{
				dataCache cache = new dataCache { outValues = lines.vList.ToArray(), dataCount = bars.Length, paramValues = new List<float>(content.argValueSet) };
				// The -1 arguments keep the stored cycle type, stock index and day count, while
				// the history count becomes the bar count, so 250 bars store 250.
				dataCacheManager.Instance.setCache(content.name, cache, -1, -1, bars.Length, -1, codeName);
			}
			runtimeSymbolCode = codeName;
			// calcedAll is only set here, on success; failures leave the caller's value untouched.
			calcedAll = true;
			return F_RESULT.RESULT_SUCCESS;
		}
		public bool compile(ref indicatorContent cnt)
		{
			// 公式语言的替身只认内置指标，用户公式编译不过
			return evaluator.Knows(cnt.name);
		}
		public List<string> getIndicatorValueNames(ref indicatorContent cnt)
		{
			// An unknown name gives an empty list rather than null, and a known name gets a new
			// list, so editing it leaves Builtins unchanged.
			return evaluator.Knows(cnt.name) ? new List<string>(IndicatorEvaluator.Builtins[cnt.name].LineNames) : new List<string>();
		}
		public F_RESULT getDemandDataType(string indicatorName, out int demandDataType)
		{
			indicatorContent cnt;
			if (!getIndicatorContent(Formular_Kind.normal, indicatorName, out cnt))
			{
				demandDataType = 0;
				return F_RESULT.RESULT_NO_SUCH_INDICATOR;
			}
			return getDemandDataType(cnt, Formular_Kind.normal, out demandDataType);
		}
		/// <summary>
		/// 内置指标都只要K线（日线或分钟线）
		/// </summary>
		public F_RESULT getDemandDataType(indicatorContent cnt, Formular_Kind kind, out int demandDataType)
		{
			// A known name gives DAY_OR_MIN_BASE with success; any other name gives 0 with
			// RESULT_COMPILE_FAILED.
			demandDataType = evaluator.Knows(cnt.name) ? (int)DEMAND_DATATYPE.DAY_OR_MIN_BASE : 0;
			return evaluator.Knows(cnt.name) ? F_RESULT.RESULT_SUCCESS : F_RESULT.RESULT_COMPILE_FAILED;
		}
		public static void changeRuntimeIndicatorParam(string indiName, int paramIndex, float value)
		{
			lock (runtimeParams)
			{
				List<float> args;
				if (!runtimeParams.TryGetValue(indiName, out args))
					runtimeParams[indiName] = args = new List<float>();
				// Pads with NaN up to the index, so setting index 2 on an empty list gives [NaN,
				// NaN, value]; a negative index throws.
				while (args.Count <= paramIndex)
					args.Add(float.NaN);
				args[paramIndex] = value;
			}
		}
		public static List<float> getRuntimeIndicatorParam(string indiName)
		{
			lock (runtimeParams)
			{
				List<float> args;
				// Returns a copy so the caller can read it outside the lock; null means the name
				// was never changed.
				return runtimeParams.TryGetValue(indiName, out args) ? new List<float>(args) : null;
			}
		}
		/// <summary>
		/// 公式里没有命名的第 i 条输出线的名称
		/// </summary>
		public static bool isDefaultLineName(int i, string name)
		{
			// i is zero-based, so i = 0 matches LINE1; the comparison is case-sensitive.
			return name == "LINE" + (i + 1);
		}
		/// <summary>
		/// Returns the store's own dictionary, so loading, saving and store lookups all see the
		/// same entries.
		/// </summary>
		public static Dictionary<string, userIndicatorContent> ProperUserDic
		{
			get
			{
				return Store.userIndicators;
			}
		}
	}
}
