using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PublicLib
{
    /// <summary>
    /// 行情全局数据：合约列表和行情链路收到的全部行情
    /// </summary>
    public static partial class PublicUnit
    {
        public static List<InstrumentObject> productCollection = new List<InstrumentObject>();
        public static List<InstrumentObject> contractigList = new List<InstrumentObject>();
        public static List<InstrumentObject> currentProductCollection = new List<InstrumentObject>();
        public static ObservableCollection<Quotation> allQuos = new ObservableCollection<Quotation>();
        public static InstumentClass m_MenuState = InstumentClass.行情;

        /// <summary>
        /// 代码比较用的形式，结果用 == 按值比较
        /// </summary>
        public static string StringToBytes(string s)
        {
            return s;
        }
    }
}
