/*
 * A singleton that holds the delegate for the UI side; it stays null until some code assigns it.
 */
using System;

namespace CalroVel.Engine.Component
{
    /// <summary>
    /// 后台数据处理，UIAsyncDataProcess 为界面侧的分发方法
    /// </summary>
    public class CommonWorker
    {
        private static readonly CommonWorker intance = new CommonWorker();

        public static CommonWorker Intance
        {
            get { return intance; }
        }

        public Action<object> UIAsyncDataProcess { get; set; }
    }
}
