/*
 * Describes one market entry as plain strings: Ename, Type, Cname, ColumnColor and ColumnWidth,
 * plus the Hide attribute inherited from BaseConfig. It can also copy itself.
 */
using System;
using System.Xml.Serialization;
using System.Reflection;

namespace CalroVel.Domain.GoldTrade.QuoInfo
{
    [Serializable]
    [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    public class MarketConfig : BaseConfig, ICloneable
    {
        /// <summary>
        /// Each field here starts as an empty string, so its getter returns "" rather than null.
        /// The inherited hide has no initialiser and reads as null until set.
        /// </summary>
        string ename = string.Empty;//id
        string type = string.Empty;
        string cname = string.Empty;
        string columnColor = string.Empty;
        string columnWidth = string.Empty;
        #region Property

        public string Ename
        {
            get { return ename; }
            set { ename = value; }
        }

        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        public string Cname
        {
            get { return cname; }
            set { cname = value; }
        }
        public string ColumnColor
        {
            get { return columnColor; }
            set { columnColor = value; }
        }
        public string ColumnWidth
        {
            get { return columnWidth; }
            set { columnWidth = value; }
        }
        #endregion

        #region ICloneable 成员

        public object Clone()
        {
            // MemberwiseClone duplicates every field, including hide. Strings are immutable, so
            // the clone can be edited freely.
            return MemberwiseClone();
        }

        #endregion
    }
}
