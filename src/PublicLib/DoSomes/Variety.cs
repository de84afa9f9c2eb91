/*
 * Keeps a shared list of names that skips duplicates. Also resets the product tables and quote
 * collection so the quote feed can fill them again.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PublicLib.DoSomes
{
    /// <summary>
    /// 市场名表
    /// </summary>
    public class StString
    {
        /// <summary>
        /// Static, so all StString instances add to this one list; AddString locks it for each add.
        /// </summary>
        private static readonly List<string> strings = new List<string>();

        public void AddString(string value)
        {
            lock (strings)
                if (!strings.Contains(value))
                    strings.Add(value);
        }
    }

    /// <summary>
    /// 品种数据：清空合约表和行情，等行情链路重新填入
    /// </summary>
    public static class Variety
    {
        public static void InitData()
        {
            // Cleared in place, so PublicUnit.nowProduct, which refers to the same list, is
            // emptied too; the other two fields get new objects, and old references keep their
            // contents.
            PublicUnit.productCollection.Clear();
            PublicUnit.currentProductCollection = new List<InstrumentObject>();
            PublicUnit.allQuos = new ObservableCollection<Quotation>();
        }
    }
}
