/*
 * Part of the static class Data. Its static constructor builds the shared drawing elements on
 * first use, and it keeps a page-load callback, the latest exception text and a counter for
 * subscription ids.
 */
using System;
using CalroVel.Common;

namespace PublicLib
{
    public static partial class Data
    {
        /// <summary>
        /// 绘图元素在第一次用到 Data 时建立
        /// </summary>
        static Data()
        {
            CompositePublicElement.SetOrChangePublicElement();
        }

        /// <summary>
        /// 页面加载到内存时的处理，由容器注册
        /// </summary>
        public static Action<FormType> FormPageLoadAction;

        /// <summary>
        /// 最近一次异常信息
        /// </summary>
        public static string ExceptionString = "";

        private static int _subscribeId = 0;
        public static int SubscribeId
        {
            get
            {
                // Increments before returning, so the first read gives 1 and every read uses up a
                // new id.
                ++_subscribeId;
                return _subscribeId;
            }
        }
    }
}
