/*
 * Builds paths to the page configuration files in the config folder of the application directory,
 * and keeps the selected market type and the host-framework user. It also gathers a control's
 * GridView children into a list and clears their rows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CalroVel.UI.Grid;

namespace PublicLib
{
    /// <summary>
    /// 页面配置文件的路径（程序目录下的 config 文件夹）和选择方式
    /// </summary>
    public static class PFConfig
    {
        /// <summary>
        /// Uses the AppDomain base directory rather than the working directory, so the paths hold
        /// however the program is started.
        /// </summary>
        private static readonly string ConfigPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config");
        public static string Config_MarketSelectList = System.IO.Path.Combine(ConfigPath, "MarketSelectList.txt");
        public static string Config_Font = System.IO.Path.Combine(ConfigPath, "Font.txt");
        public static string Config_InstListPreStruct = System.IO.Path.Combine(ConfigPath, "InstListPreStruct.txt");
        public static string Config_InstListState = System.IO.Path.Combine(ConfigPath, "InstListState.txt");
        public static string Config_SelectMarketType = "0";
        /// <summary>宿主框架的用户，嵌入宿主前为空</summary>
        public static object User_Framework;
    }

    /// <summary>
    /// 界面过滤表：登记各界面的表格
    /// </summary>
    public static class ControlCollectors
    {
        public static void AddMessageString(Control control, List<GridView> list)
        {
            // Checks only direct children, not nested containers; grids already in the list are
            // skipped, so calling it again adds no duplicates.
            foreach (Control c in control.Controls)
                if (c is GridView && !list.Contains((GridView)c))
                    list.Add((GridView)c);
        }

        /// <summary>
        /// 清空登记的表格
        /// </summary>
        public static void ClearTimer(List<GridView> list)
        {
            // Removes only the rows; the grids stay in the list.
            foreach (GridView grid in list)
                grid.Rows.Clear();
        }
    }
}
