using System.Xml.Serialization;

namespace CalroVel.Domain.GoldTrade.QuoInfo
{
    /// <summary>
    /// Base for XML-mapped configs; the flag is a string attribute, not a bool, so text other than
    /// "true"/"false" passes through unchecked.
    /// </summary>
    public class BaseConfig
    {
        /// <summary>
        /// true:隐藏 false:显示
        /// </summary>
        string hide;
        /// <summary>
        /// true:隐藏 false:显示
        /// </summary>
        [XmlAttribute()]
        public string Hide
        {
            get { return hide; }
            set { hide = value; }
        }
    }
}
