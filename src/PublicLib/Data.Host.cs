using System;
using CalroVel.Common;

namespace PublicLib
{
    public static partial class Data
    {
        /// <summary>
        /// 页面加载到内存时的处理，由容器注册
        /// </summary>
        public static Action<FormType> FormPageLoadAction;

        /// <summary>
        /// 最近一次异常信息
        /// </summary>
        public static string ExceptionString = "";
    }
}
