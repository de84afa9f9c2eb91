/*
 * Holds one entry of the quote code table: its market, code, stored name and trade flag, plus the
 * Hide attribute inherited from BaseConfig. It derives a display name from the trade flag and can
 * hand out an independent copy of itself.
 */
using System;
using System.Reflection;

namespace CalroVel.Domain.GoldTrade.QuoInfo
{
    /// <summary>
    /// 行情码表配置类
    /// </summary>
    [Serializable]
    [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    public class CodeConfig : BaseConfig, ICloneable
    {
        string _market;         //码表对应的交易市场
        string code;            // 品种代码
        string name;            // 在行情表里维护的品种中文名称
        string canTrade;
        #region Property

        /// <summary>
        /// 码表对应的交易市场
        /// </summary>

        public string Market
        {
            get { return _market; }
            set { _market = value; }
        }

        /// <summary>
        ///  品种代码
        /// </summary>
        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        /// <summary>
        /// 在行情表里维护的品种中文名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string DisplayName
        {
            // Only a canTrade equal to "true", in any letter case, shows the bare name. Null,
            // empty or any other text appends the marker. With name "AU", "True" gives "AU" and
            // "false" gives "AU[未开通]"; a null name with a false flag yields just "[未开通]".
            get { return "true".Equals(canTrade, StringComparison.OrdinalIgnoreCase) ? name : name + "[未开通]"; }
        }
        public string CanTrade
        {
            get { return canTrade; }
            set { canTrade = value; }
        }
        #endregion

        #region ICloneable 成员

        public object Clone()
        {
            // MemberwiseClone copies every field, including the inherited hide. All of them are
            // strings, so editing the copy's properties leaves the original unchanged.
            return MemberwiseClone();
        }

        #endregion
    }
}
