using System;
using System.Collections.Generic;
using System.Drawing;
using PublicLib;

namespace GraphicsLib
{
    /// <summary>
    /// K线图用的区域控制：窗格的数据、隐藏的K线数、选中的K线和鼠标所在区域
    /// </summary>
    public partial class graphicRegionControl
    {
        /// <summary>鼠标所在的区域</summary>
        public HotSpotFlag HotRect;
        /// <summary>选中的K线序号，-1 为没有</summary>
        public int SelectedKlineIndex = -1;
        /// <summary>K线主图去掉标题的区域</summary>
        public Rectangle KlinesVarea;
        /// <summary>主图的标题区域</summary>
        public Rectangle titleArea;
        /// <summary>右端不显示的K线数</summary>
        public int KlinesNoDispRowCount;
        public int TempKSuoCount;
        public int MultiCount = 3;

        private graphicView[] panes = new graphicView[0];
        private List<q_dayBase> bars = new List<q_dayBase>();
        private string code;

        public graphicRegionControl()
        {
        }

        public void InitailStaticData(string code)
        {
            this.code = code;
        }

        public void LoadClip(List<q_dayBase> list, graphicView[] views, string code, int width, int height)
        {
            panes = views;
            bars = list ?? new List<q_dayBase>();
            if (views.Length > 0)
            {
                titleArea = new Rectangle(views[0].Left, views[0].Top, views[0].Width, 14);
                KlinesVarea = new Rectangle(views[0].Left, views[0].Top + 14, views[0].Width, Math.Max(0, views[0].Height - 14));
            }
        }

        public void LoadClip(List<q_dayBase> list, graphicView view, string code, int width, int height)
        {
            view.SetBars(list, KlinesNoDispRowCount);
        }

        /// <summary>
        /// 顶部 10 像素内是拖动改变显示范围的条
        /// </summary>
        public bool GetScrollLocation(int x, int y, out int tabX, out int tabY)
        {
            tabX = x;
            tabY = y;
            return y >= 0 && y < 10;
        }

        /// <summary>
        /// 两点都在拖动条内为 0，否则为 1
        /// </summary>
        public int GetKSuoColumn(Point down, Point now)
        {
            return down.Y < 10 && now.Y < 10 ? 0 : 1;
        }

        /// <summary>
        /// 右端隐藏的K线数，限在 0 到K线数减一
        /// </summary>
        public void SetKNoDispRowCount(int count)
        {
            KlinesNoDispRowCount = Math.Max(0, Math.Min(count, bars.Count - 1));
            foreach (graphicView pane in panes)
                pane.SetBars(bars, KlinesNoDispRowCount);
        }

        /// <summary>
        /// 横坐标处的K线为选中的K线
        /// </summary>
        public void SetSelectKlineIndex(int x)
        {
            SelectedKlineIndex = panes.Length == 0 ? -1 : panes[0].IndexAt(x);
        }

        /// <summary>
        /// 点在某个窗格内时给出区域（第一个窗格是主图）和该处的K线
        /// </summary>
        public bool IsGraphActive(int x, int y, ref HotSpotFlag hot, ref int selected)
        {
            for (int i = 0; i < panes.Length; i++)
            {
                if (panes[i].Bounds.Contains(x, y))
                {
                    hot = i == 0 ? HotSpotFlag.K线MAIN图 : HotSpotFlag.副图;
                    selected = panes[i].IndexAt(x);
                    return selected >= 0;
                }
            }
            hot = HotSpotFlag.无;
            return false;
        }
    }
}
