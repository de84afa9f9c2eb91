/*
 * Declares the data shapes for indicators: flag and result enums, trade rule conditions, input
 * bundles of bar and snapshot data, output arrays for drawing, and the stored description of each
 * indicator with its argument ranges. indicatorContent is the only class, so it is shared by
 * reference. The structs are copied on assignment, but the arrays inside them still point to the
 * same storage.
 */
namespace iManager
{
    using System.Collections.Generic;
    using System.Drawing;
    using PublicLib;
    using PublicLib.Struct;

    public enum DEFAULT_COLOR
    {
        TRANSPARENT = 0x00FFFFFF
    }
    /// <summary>
    /// Values are distinct powers of two from 1 to 32, so kinds can be combined with OR and tested
    /// with AND. The enum lacks [Flags], so a combination such as 1 | 4 prints as 5.
    /// </summary>
    public enum DEMAND_DATATYPE
    {
        /// <summary>
        /// 分钟线/日线指标数据
        /// </summary>
        DAY_OR_MIN_BASE = 1,
        /// <summary>
        /// 即时罗盘数据
        /// </summary>
        NOWINFO = 2,
        /// <summary>
        /// 即时行情数据
        /// </summary>
        NOWBASE = 4,
        /// <summary>
        /// 日价量图数据
        /// </summary>
        DAY_CJDTJ = 8,
        /// <summary>
        /// 分钟价量图数据
        /// </summary>
        MIN_CJDTJ = 16,
        /// <summary>
        /// 指标1.04支持 ：即时静态数据
        /// </summary>
        NOWSTATIC = 32,
    }
    /// <summary>
    /// RESULT_SUCCESS is 0 and the rest follow as 1, 2 and 3, so a default F_RESULT reads as
    /// success.
    /// </summary>
    public enum F_RESULT
    {
        RESULT_SUCCESS = 0,
        RESULT_NO_SUCH_INDICATOR,
        RESULT_COMPILE_FAILED,
        RESULT_RUNTIME_ERROR
    }
    /// <summary>
    /// Numbered implicitly from None = 0 to Desc = 12; inserting a member in the middle renumbers
    /// every member after it.
    /// </summary>
    public enum TradeRule
    {
        None,
        Less,
        LessAmount,
        Greater,
        GreaterAmount,
        Amount,
        Up,
        Down,
        Between,
        KeepUp,
        KeepDown,
        Asc,
        Desc
    }
    /// <summary>
    /// Pairs a TradeRule with two integer comparison values, each with its own flag; a default
    /// instance has rule None and both flags false.
    /// </summary>
    public struct buyCondition
    {
        public int outLineIndex;
        public TradeRule rule;
        public int comparision_1;
        public bool isCompare1OutIndex;
        public int comparision_2;
        public bool isCompare2OutIndex;
    }
    public struct cgDatas
    {
        /// <summary>
        /// 按照日数据的分钟线数据
        /// </summary>
        public q_dayBase[] dayBases;
        public Q_minBase[] minBases;
        public Q_NowBase nowBase;
        public Q_NowCompute nowCompute;
        public Q_NowStatic nowStatic;
        // 被测试的分钟历史数据天数
        public int minHistoryDayCount;
        /// <summary>
        /// 通用缓存类，可以用来存储任意格式的数据，比较适宜循环中缓存数据，用来提高运算性能
        /// </summary>
        public dataCache cache;
    }
    public struct dataOutForControl
    {
        public float[] datas;
        public string[] names;
        public SolidBrush[] brush;
    }
    /// <summary>
    /// argCount and the five arg arrays are set independently, and this class does not enforce that
    /// they agree.
    /// </summary>
    public class indicatorContent
    {
        public Formular_Kind kind;
        // 存储键，同名称
        public string name_id;
        /// <summary>
        /// 名称
        /// </summary>
        public string name;		// 名称
        /// <summary>
        /// 简述
        /// </summary>
        public string brief;		// 简述
        // 是否需要密码
        public bool isSetPassword;
        // 密码
        public string password;
        // 排在指标竞赛面板上的次序，如果不为系统指标则为0xFFFF
        public int sort;
        // 分类名称
        public string category;
        /// <summary>
        /// 是否系统默认指标
        /// </summary>
        public bool isSystem;
        /// <summary>
        /// 收藏夹，支持自定义指标
        /// </summary>
        public bool isFavorite;
        /// <summary>
        /// 主图/副图
        /// </summary>
        public bool isMainGraphic;		
        /// <summary>
        /// 参数个数
        /// </summary>
        public int argCount;
        /// <summary>
        /// 指标类型
        /// </summary>
        public int indicatorType;

        public string[] argNames;
        public float[] argValueMin;
        public float[] argValueMax;
        public float[] argValueSet;
        public float[] argValueDef;
        public string sourceCode;
        /// <summary>
        /// 详细说明
        /// </summary>
        public string detailDescription;
        /// <summary>
        /// 参数说明
        /// </summary>
        public string argsDescription;

        // 禁止的周期，仅对系统指标指标
        public int disabledPeriod;
        // 带有图标的指标默认周期
        public int defaultPeriod;

        public IndicatorComputeType type;       // 支持客户端计算指标
        /// <summary>
        /// bCondition is a struct field, so reading it out gives a copy, and changes to that copy
        /// do not reach the object.
        /// </summary>
        public buyCondition bCondition;
    }
    public struct linesValue
    {
        public float[] data;
        /// <summary>
        /// 名称
        /// </summary>
        public string lineName;

    }
    /// <summary>
    /// cycleType is stored as int, not as the byte-based CycleType, so comparing the two needs a
    /// cast.
    /// </summary>
    public struct tdataCache
    {
        public int istockIndex;  // 抽象的code线号，0，1，2
        public int iHisCount;
        public int iDayCount;
        public string sMarketCode;
        public int cycleType;
        public dataCache data;
    }
    /// <summary>
    /// args is keyed by CycleType, so aliases such as Day and 日线 reach the same entry; in a default
    /// instance, args and every array are null.
    /// </summary>
    public struct userIndicatorContent
    {
        // 指标名称
        public string name;
        public Dictionary<CycleType, float[]> args;
        public float[] allCycleArgs;
        public int[] outColor;
    }
}
