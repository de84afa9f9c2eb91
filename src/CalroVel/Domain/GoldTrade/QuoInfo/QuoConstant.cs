/*
 * Collects quote constants and default tables in one internal static class, so every caller reads
 * the same shared instances. Nothing is computed at run time beyond the array and list
 * initialisers. The field tables and the default price table are readonly references whose
 * elements can still be overwritten by any code in the assembly, and AllCodes begins empty.
 * Entries in the two field tables can be found either by the name in their second column or by the
 * number text in their first.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace CalroVel.Domain.GoldTrade.QuoInfo
{
    /// <summary>
    ///  描述：行情基本常量设置，包括请求服务器包头
    /// </summary>
    /// 
    [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    static class QuoConstant
    {
        /// <summary>
        /// Both values are const, so callers have these numbers compiled in and must be rebuilt if
        /// either one changes.
        /// </summary>
        public const int HEARTBEAT_TIME = 10;
        public const int TIMEOUT_TIME = 30000;
        /// <summary>
        /// This field has no initialiser and is assigned nowhere here, so it reads as null until
        /// some caller sets it.
        /// </summary>
        public static string[,] defaulPriceCode;
        /// <summary>
        /// Returns true on every call without touching any field, so calling it any number of
        /// times, in any order, changes nothing.
        /// </summary>
        public static bool Init()
        {
            return true;
        }

        /// <summary>
        /// Holds 124 zeros at start. Readonly fixes only the array reference, so writes into its
        /// elements persist for every reader.
        /// </summary>
        public readonly static short[] defaultAllFieldIndexes = new short[124];

        /// <summary>
        /// 指示行情表里代码的字段名。新增品种时在表配置xml下添加相应的字段,港股，沪市，深市，上海期货交易所，大连商品交易所，郑州商品交易所
        /// </summary>
        public const string GOODS_CODE_FIELD_NAME = "instID";
        /// <summary>
        /// 指示ETF行情表里代码的字段名。
        /// </summary>
        public const string ETF_CODE_FIELD_NAME = "FundCode";
        #region Static Member
        /// <summary>
        /// A 123 by 4 string table. Column 0 is the row's number as text, "1" to "123", always one
        /// more than the row index; column 1 is the field name; column 2 is empty in every row; the
        /// last row is named "end". Names must be matched with exact case, because "upDown" and
        /// "updown" (entries "77" and "81"), and likewise "upDwon" and "updwon" ("78" and "82"),
        /// are separate rows. Row 1's "instID" is the same text as GOODS_CODE_FIELD_NAME.
        /// </summary>
        public static readonly String[,] defaultMarketAllFieldInfo = 
        {
            {"1","instID","","20"},
            {"2","instName","","30"},
            {"3","trade","","25"},
            {"4","sell1","","25"},
            {"5","sellVol1","","25"},
            {"6","sell2","","25"},
            {"7","sellVol2","","25"},
            {"8","sell3","","25"},
            {"9","sellVol3","","25"},
            {"10","sell4","","25"},
            {"11","sellVol4","","25"},
            {"12","sell5","","25"},
            {"13","sellVol5","","25"},
            {"14","buy1","","25"},
            {"15","buyVol1","","25"},
            {"16","buy2","","25"},
            {"17","buyVol2","","25"},
            {"18","buy3","","25"},
            {"19","buyVol3","","25"},
            {"20","buy4","","25"},
            {"21","buyVol4","","25"},
            {"22","buy5","","25"},
            {"23","buyVol5","","25"},
            {"24","total","","35"},
            {"25","openInterest","","35"},
            {"26","close","","25"},
            {"27","high","","25"},
            {"28","low","","25"},
            {"29","preClose","","25"},
            {"30","Average","","25"},
            {"31","marketTime","","35"},
            {"32","data","","25"},
            {"33","turnover","","35"},
            {"34","open","","25"},
            {"35","settlement","","25"},
            {"36","preSettlement","","25"},
            {"37","preOpenInterest","","40"},
            {"38","chg","","25"},
            {"39","chgPct","","25"},
            {"40","bidNum","","25"},
            {"41","bidList","","30"},
            {"42","askList","","35"},
            {"43","askNum","","25"},
            {"44","ask1","","25"},
            {"45","ask2","","25"},
            {"46","ask3","","25"},
            {"47","ask4","","25"},
            {"48","ask5","","25"},
            {"49","askVol1","","25"},
            {"50","askVol2","","25"},
            {"51","askVol3","","25"},
            {"52","askVol4","","25"},
            {"53","askVol5","","25"},
            {"54","bid1","","25"},
            {"55","bid2","","25"},
            {"56","bid3","","25"},
            {"57","bid4","","25"},
            {"58","bid5","","25"},
            {"59","bidVol1","","25"},
            {"60","bidVol2","","25"},
            {"61","bidVol3","","25"},
            {"62","bidVol4","","25"},
            {"63","bidVol5","","25"},
            {"64","adjsettlement","","25"},
            {"65","avgprice","","25"},
            {"66","bsmark","","25"},
            {"67","cjbs","","25"},
            {"68","lyjgzt","","25"},
            {"69","mtsType","","25"},
            {"70","pointval","","25"},
            {"71","pointvalue","","25"},
            {"72","ptsvalue","","25"},
            {"73","sTime","","25"},
            {"74","settlementdate","","25"},
            {"75","sysreceivetime","","25"},
            {"76","ticksz","","25"},
            {"77","upDown","","25"},
            {"78","upDwon","","25"},
            {"79","fiveupDown","","25"},
            {"80","fiveupDwon","","25"},
            {"81","updown","","25"},
            {"82","updwon","","25"},
            {"83","available","","25"},
            {"84","currencyID","","25"},
            {"85","dayBeginPosition","","25"},
            {"86","deliveryMonth","","25"},
            {"87","deliveryTime","","25"},
            {"88","fiveDayAverage","","25"},
            {"89","lastUpTime","","25"},
            {"90","lastUpValue","","25"},
            {"91","nextAttribute","","25"},
            {"92","openTime","","25"},
            {"93","pch","","25"},
            {"94","pchPct","","25"},
            {"95","sysInitTime","","25"},
            {"96","updateTime","","25"},
            {"97","chgType","","25"},
            {"98","basis","","25"},
            {"99","nanhuaPrice","","25"},
            {"100","gxrltz","","25"},
            {"101","openBrokenType","","25"},
            {"102","openBuyDownRate","","25"},
            {"103","openBuyUpRate","","25"},
            {"104","openSellDownRate","","25"},
            {"105","openSellUpRate","","25"},
            {"106","sec","","25"},
            {"107","marketStatus","","25"},
            {"108","price","","35"},
            {"109","traderNature","","25"},
            {"110","traderVol","","35"},
            {"111","suspensionReasonCode","","25"},
            {"112","tradeFlag","","25"},
            {"113","DW_SecurityStatusCode","","25"},
            {"114","DW_BakEntrustNo","","25"},
            {"115","DW_sh5Vol","","25"},
            {"116","DW_nh5Vol","","25"},
            {"117","DW_xjFlag","","25"},
            {"118","DW_bjsc","","25"},
            {"119","DW_prebj","","25"},
            {"120","DW_settlementdate","","25"},
            {"121","jymkPanFlag","","25"},
            {"122","securityType","","25"},
            {"123","end","","25"}
        };

        /// <summary>
        /// Uses the same four-column layout, with 33 rows, its own numbering from "1" and a final
        /// "end" row. Every name here also appears in the market table, but the numbers are not
        /// shared. For example, "3" is trade in both tables, while "4" is sell1 there and high
        /// here, so a number is only meaningful alongside its table.
        /// </summary>
        public static readonly String[,] defaultForexAllFieldInfo = 
        {
            {"1","instID","","20"},
            {"2","instName","","30"},
            {"3","trade","","35"},
            {"4","high","","35"},
            {"5","low","","35"},
            {"6","preClose","","25"},
            {"7","Average","","25"},
            {"8","marketTime","","25"},
            {"9","close","","25"},
            {"10","preOpenInterest","","40"},
            {"11","openInterest","","35"},
            {"12","settlement","","25"},
            {"13","preSettlement","","25"},
            {"14","total","","25"},
            {"15","turnover","","35"},
            {"16","adjsettlement","","25"},
            {"17","available","","25"},
            {"18","avgprice","","25" },
            {"19","currencyID","","25"},
            {"20","dayBeginPosition","","25"},
            {"21","deliveryMonth","","25"},
            {"22","deliveryTime","","25"},
            {"23","fiveDayAverage","","25"},
            {"24","lastUpTime","","25"},
            {"25","lastUpValue","","25"},
            {"26","nextAttribute","","25"},
            {"27","openTime","","25"},
            {"28","pch","","25"},
            {"29","pchPct","","25"},
            {"30","updateTime","","25"},
            {"31","chgType","","25"},
            {"32","basis","","25"},
            {"33","end","","25"}
        };

        /// <summary>
        /// 默认中文
        /// </summary>
        public readonly static string[,] defaultPrice = 
        {
            {"id","","Panel_Quo_Empty"},
            {"name","","Panel_Quo_Empty"},
            {"CJL","4.35","--"},
            {"ZIXNN","4","--"},
            {"ZIXJL","5.25","--"},
            {"ZUIGAO","5.2122\r\n5.323","--"},
            {"ZUIDI","5.322","--"},
            {"CJE","5.35","--"},
            {"DQCKSL","52.35","--"},
            {"ZXJG","4.35","--"},
            {"SSQKSL","52.35","--"},
            {"JSJ","52.35","--"},
            {"ZDF","4.35","--"},
            {"ZGCJJ","52.35","--"},
            {"ZGCJCJS","52.35","--"},
            {"ZGCJSHR","52.35","--"},
            {"KPJ","52.35","--"},
            {"ZDCJSHR","52.35","--"},
            {"ZDCJCJS","52.35","--"},
            {"ZDCJ","52.35","--"},
            {"PRICEVALUE","52.35","--"}
        };
        #endregion

        /// <summary>
        /// Starts empty, and nothing here fills it. As a static readonly list its reference is
        /// fixed, but any caller can add or clear entries, and every reader sees the same list.
        /// </summary>
        [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
        public static readonly List<string[,]> AllCodes = new List<string[,]>();
    }
}
