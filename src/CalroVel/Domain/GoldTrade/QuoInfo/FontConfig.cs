/*
 * Holds the font and colour text for one entry keyed by Ename, and can copy itself.
 */
using System;
using System.Xml.Serialization;
using System.Reflection;

namespace CalroVel.Domain.GoldTrade.QuoInfo
{
    [Serializable]
    [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    public class FontConfig : ICloneable
    {
        /// <summary>
        /// All three fields start as empty strings, so a new instance returns "" rather than null
        /// until a setter is called.
        /// </summary>
        string ename = string.Empty;//id
        string font = string.Empty;//字体
        string color = string.Empty;

        #region Property

        public string Ename
        {
            get { return ename; }
            set { ename = value; }
        }

        public string Font
        {
            get { return font; }
            set { font = value; }
        }

        public string Color
        {
            get { return color; }
            set { color = value; }

        }
        #endregion

        #region ICloneable 成员

        public object Clone()
        {
            // This is a shallow copy, but since every field is a string, the copy can be changed
            // without affecting the original.
            return MemberwiseClone();
        }

        #endregion
    }
}
