using System.Collections.Generic;
using PublicLib;
using PublicLib.Struct;
using PublicLib.Struct.QuoEnum;
using PublicLib.Bll;
using Cycles.Core;

namespace CalroVel.Engine.GoldTrade.Service
{
    public static class QuoManager
    {
        /// <summary>
        /// Both lists are readonly references created once in the static constructor, so they are
        /// never null once the class is used.
        /// </summary>
        private static readonly List<DataUpdate> mUpdateList;
        private static readonly List<DataUpdate> mUpdateListForChange;
        /// <summary>
        /// Lock object for the change list, readonly so every caller locks the same instance.
        /// </summary>
        private static readonly object mLockForChange = new object();
        private static readonly CycleCalendar mCsp = new CycleCalendar();

        internal static Dictionary<int, IintPtr> Subscribers = new Dictionary<int, IintPtr>();

        public static void ClearUpdateForChange()
        {
        }

        public static void ResetUpdate()
        {
        }

        private static void CompareUpdate(object a)
        {
        }

        public static void AddUpdate(DataUpdate data)
        {
        }

        public static void AddUpdate(DataUpdate data, int iSubscribeId)
        {
        }

        private static void RemoveUpdate(object a)
        {
        }

        public static bool DeleteUpdate(IintPtr UpForm)
        {
            return true;
        }

        public static bool DeleteUpdate(IintPtr UpForm, PublicLib.Struct.RequstType requstType)
        {
            return true;
        }

        public static bool DeleteUpdate(IintPtr UpForm, int iSubscribeId)
        {
            return true;
        }

        public static int DeleteReq(int iSubscribeId)
        {
            return 0;
        }

        public static int AddReq(DataUpdate inDataUpdate)
        {
            return 0;
        }

        public static int GetRefresh(DataUpdate inDataUpdate)
        {
            return 0;
        }

        private static int RefreshData(DataUpdate a)
        {
            return 0;
        }

        public static int SetRefresh(byte[] bytes)
        {
            return 0;
        }

        private static void RemoveByForm(object a)
        {
        }

        private static void RemoveBySubscribeId(object a)
        {
        }

        private static int CheckStatus(DataUpdate a)
        {
            return 0;
        }

        /// <summary>
        /// Runs once, before the first access to any static member of QuoManager.
        /// </summary>
        static QuoManager()
        {
            mUpdateList = new List<DataUpdate>();
            mUpdateListForChange = new List<DataUpdate>();
        }
    }

    /// <summary>
    /// Orders short values given as object, for non-generic sorts such as ArrayList.Sort or
    /// Array.Sort with an IComparer.
    /// </summary>
    public class ShortCompare : System.Collections.IComparer
    {
        public int Compare(object x, object y)
        {
            // Each argument must be a boxed short, because unboxing anything else, including an
            // int, throws InvalidCastException, and null throws NullReferenceException. Both
            // values widen to int before subtracting, so the result cannot overflow: 32767 -
            // (-32768) gives 65535.
            return ((short)x - (short)y);
        }
    }
}
