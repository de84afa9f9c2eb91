/*
 * Groups six lists that describe output lines and starts them empty. reset gives each list a new
 * empty instance rather than clearing the old one. A copy of this struct taken earlier therefore
 * keeps its entries, while copies taken afterward share the same lists by reference.
 */
using System.Collections.Generic;
using System.Windows;
using System.Drawing;
using Microsoft.Win32;

using PublicLib;
using virtualMachine;
using System.Runtime;
using System.Net.Sockets;
using System.Media;
using CalroVel.Common;

namespace PublicLib
{
    public struct outputLines
    {
        /// <summary>
        /// Lines for the given bars, starting with no output line.
        /// </summary>
        public outputLines(List<q_dayBase> bars) : this()
        {
            // Calling an instance method here is allowed only because : this() has already zeroed
            // every field of the struct.
            reset();
        }

        public void reset() {
            vList = new List<virtualMachine.valueList>();
            outVarNameList = new List<string>();
            outThick = new List<int>();
            outColor = new List<Color>();
            outPattern = new List<int>();
            outPrecision = new List<int>();
            
        }
        public List<virtualMachine.valueList> vList;      
        public List<string> outVarNameList;

        public List<int> outThick;//1-3正常，4白色，5-7虚线.正常线的1-3三种粗细　虚线的5-7三种粗细
        public List<Color> outColor;
        public List<int> outPattern;//一定要注意，０就当作是黑色了。
        public List<int> outPrecision;//输出精度，-1显示纯数据，0-4显示小数点后位数
    }
}
