/*
 * Draws a row of clickable tabs whose labels are turned a quarter-turn, and reports clicks on
 * them. GroupOfTabStructure holds the tabs. Reload measures a sample character and lays the
 * visible tabs out left to right. OnPaintBackground paints them, and OnMouseClick hit-tests the
 * same rectangles. Tabs named "指标" and "模板" only change the _templateViewVisible flag, while any
 * other tab gets focus and is passed to ClickTabItem subscribers; every run-time instance sits in
 * a static list so ReloadAll can redo all of their layouts at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GraphicsLib.trendBase
{
    public partial class UCZiBiaoToolBar : GraphicsControl
    {
        #region TabClicked
        /// <summary>
        /// Result of a hit test. indexClicked means something only when isValid is true, because a
        /// miss leaves it at 0, which is also a real index.
        /// </summary>
        public struct TabClicked
        {
            public List<TabStructure> listTabs;
            public int indexClicked;
            public bool isValid;
        }
        public enum TabKind
        {
            isTitleButton_ZhiBiao = 0,
            isTitleButton_Template = 1,
            isContentButton_ZhiBiao = 2,
            isContentButton_Template = 3
        }

        public class TabStructure
        {
            public int LeftMenuIndex;
            public string name;
            public Rectangle rect;
            public TabKind TabKind;
            public bool isVisible;
            public bool isFocused;

        }

        /// <summary>
        /// The tab list plus helpers that read and change its items by index. Painting and hit
        /// testing both use each item's rect, which only ComputeTabBounds fills in.
        /// </summary>
        public class GroupOfTabStructure : List<TabStructure>
        {
            public const int delta = 4;

            public int GetVisibleCount(bool bisVisible)
            {
                //获取当前可视的选项卡的数量
                if (bisVisible)
                {
                    return this.FindAll(r => r.isVisible).Count;
                }
                //获取当前不可视的选项卡的数量
                else
                {
                    return this.FindAll(r => !r.isVisible).Count;
                }
            }
            /// <summary>
            /// 绘制选项卡组
            /// </summary>
            public void DrawTabs(Graphics g,Font font,
                Brush brush,Brush brush_focused,Brush brush_titleButton,Pen pen_border,
                StringFormat sf)
            {
                //如果选项卡为0个则退出
                if (this.Count == 0)
                {
                    return;
                }
                //遍历选项卡组内的各个选项卡
                for (int i = 0; i < this.Count; ++i)
                {
                    //如果当前选项卡不可视则跳过
                    if (!this[i].isVisible)
                    {
                        continue;
                    }
                    //获取矩形区域
                    RectangleF rect = new RectangleF(this[i].rect.X, this[i].rect.Y, this[i].rect.Width, this[i].rect.Height);
                    
                    // Tabs with these two names are drawn as title text only, with no fill or
                    // border, and they keep whatever LineAlignment the shared StringFormat already
                    // has.
                    if (this[i].name == "指标" || this[i].name == "模板")
                    {
                        //控制绘制文本时的内容布局
                        sf.Alignment = StringAlignment.Near;
                        //绘制文本
                        DrawVerticalString(g, this[i].name, font, brush_titleButton, rect, sf);
                        continue;
                    }

                    //绘制边框背后的材质
                    g.FillRectangle(Brushes.Black, rect);
                    //如果当前选项卡是被选中的则以橙色画刷填充选项卡的背景
                    if (this[i].isFocused)
                    {
                        g.FillRectangle(Brushes.Orange, rect);
                    }
                    //绘制矩形区域
                    g.DrawRectangle(Pens.Black, this[i].rect);
                    //绘制矩形框
                    g.DrawRectangle(pen_border, Rectangle.Inflate(this[i].rect, 2, 2));
                    //使文字采用垂直的方式（由 DrawVerticalString 旋转绘制）
                    
                    //绘制文本时对文本在矩形区域内的位置定位
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Center;
                    //如果当前选项卡的背景为橙色则以黑色画刷填充文本防止看不清文本
                    if (this[i].isFocused)
                    {
                        DrawVerticalString(g, this[i].name, font, Brushes.Black, rect, sf);
                    }
                    //否则以前景色画刷填充文本保证正确显示文本
                    else
                    {
                        DrawVerticalString(g, this[i].name, font, brush, rect, sf);
                    }
                }
            }
            /// <summary>
            /// 竖排文字：绕矩形中心转90度后横排绘制，不用竖排标志（libgdiplus 不把竖排文字排进矩形）
            /// </summary>
            private static void DrawVerticalString(Graphics g, string text, Font font, Brush brush, RectangleF rect, StringFormat sf)
            {
                // Saving the state lets the translate and rotate below be undone, so the next tab
                // is drawn in unrotated coordinates.
                System.Drawing.Drawing2D.GraphicsState state = g.Save();
                // The vertical and right-to-left flags set by OnPaintBackground are cleared
                // because the rotation already turns the text; this changes the shared
                // StringFormat for all later calls.
                sf.FormatFlags &= ~(StringFormatFlags.DirectionVertical | StringFormatFlags.DirectionRightToLeft);
                g.TranslateTransform(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
                g.RotateTransform(90);
                // After rotating 90 degrees about the centre, the box is drawn with width and
                // height swapped around the origin. For a 30x90 tab at (10,0) the origin is
                // (25,45) and the box is (-45,-15,90,30), so the text runs along the tab's long
                // side.
                g.DrawString(text, font, brush, new RectangleF(-rect.Height / 2, -rect.Width / 2, rect.Height, rect.Width), sf);
                g.Restore(state);
            }
            /// <summary>
            /// 判断点击位置
            /// </summary>
            public TabClicked FindTabClicked(Point clientPoint)
            {
                TabClicked tabs = new TabClicked();
                tabs.isValid = false;
                tabs.indexClicked = 0;
                // listTabs refers back to this group, so callers read the hit tab through it.
                tabs.listTabs = this;
                //如果清单为空就退出
                if (Count == 0)
                {
                    return tabs;
                }
                //遍历控件上的选项卡并且获取当前点击的区域正好是选项卡上的某点
                for (int i = 0; i < Count; ++i)
                {
                    // The first visible tab whose rect contains the point wins. Hidden tabs keep
                    // their old rect, hence the isVisible check.
                    if (this[i].rect.Contains(clientPoint) && this[i].isVisible)
                    {
                        tabs.isValid = true;
                        tabs.indexClicked = i;
                        return tabs;
                    }
                }
                return tabs;
            }
            /// <summary>
            /// 设置选项卡是否被选中
            /// </summary>
            public bool SetFocusTab(string tabName)
            {
                //将选项卡组清单内的选项卡设置为非焦点
                SetAllNoFocused();
                //遍历选项卡
                for (int i = 0; i < Count; ++i)
                {
                    //如果当前选项卡的名称正好是我们要找的就将当前选项卡设置为焦点
                    if (this[i].name == tabName)
                    {
                        // The changed tab is written back with this[i] = tabS, as every setter in
                        // this class does.
                        TabStructure tabS = new TabStructure();
                        tabS = this[i];
                        tabS.isFocused = true;
                        this[i] = tabS;
                        return true;
                    }
                }
                // When no tab has the name, every tab has already been unfocused above and false
                // is returned.
                return false;
            }
            /// <summary>
            /// 将选项卡组中的所有选项卡设置为非焦点
            /// </summary>
            public void SetAllNoFocused()
            {
                //遍历选项卡并将其设置为非焦点
                for (int i = 0; i < Count; ++i)
                {
                    TabStructure tabS = this[i];
                    tabS.isFocused = false;
                    this[i] = tabS;
                }
            }
            /// <summary>
            /// 计算选项卡组中的各个选项卡的布局
            /// </summary>
            public void ComputeTabBounds(Graphics g,Font font, ref int x,int y,int dh)
            {
                const int indNum = 4;
                int num = this.Count;
                //获取每个字符的宽度
                int width_per_charactor = (int)g.MeasureString("双", font).Width;
                //如果选项卡组为空则退出
                if (this.Count == 0)
                {
                    return;
                }
                //遍历各个选项卡并且根据名称占据的空间来计算占据的尺寸
                for (int i = 0; i < num; ++i )
                {
                    // Hidden tabs are skipped and take no room, and their rect is left as it was.
                    if (this[i].isVisible == false)
                    {
                        continue;
                    }
                    // An empty or null name counts as one character so the division below never
                    // divides by zero.
                    int nameLength = string.IsNullOrEmpty(this[i].name) ? 1 : this[i].name.Length;
                    // Six sample-character widths are split among the name's characters. With a
                    // 16-pixel sample and a two-character name, 16*6/2 gives 48; a
                    // twelve-character name gives 8, which the check below raises to 20.
                    int width = width_per_charactor * 6 / nameLength;
                    if (width < 10 && nameLength > 0)
                    {
                        width = 20;
                    }
                    // Height is nine tenths of dh with integer division, so a 100-pixel control
                    // gives 90-pixel tabs.
                    int height = dh * 9 / 10;
                    TabStructure tabS = this[i];
                    //设置矩形区域
                    tabS.rect = new Rectangle(x, y, width, height);
                    // Every visible tab moves x forward by its width plus indNum, so the tabs
                    // stand side by side.
                    x += width + indNum;
                    this[i] = tabS;
                }
            }
            /// <summary>
            /// Only the flag changes and no rect is recomputed, so newly shown tabs get their place
            /// only at the next ComputeTabBounds.
            /// </summary>
            public void SetAllTabVisible(bool isvisible)
            {
                for (int i = 0; i < Count; ++i)
                {
                    TabStructure tabS = this[i];
                    tabS.isVisible = isvisible;
                    this[i] = tabS;
                }
            }
            private void SetTabVisible(string tabName, bool isVisible)
            {
                // Only the first tab with a matching name is changed; an unknown name does
                // nothing.
                int index = this.FindIndex((r) => r.name == tabName);
                if (index < 0)
                {
                    return;
                }
                TabStructure tabS = this[index];
                tabS.isVisible = isVisible;
                this[index] = tabS;
            }
        }
        #endregion
        #region 变量声明区
        private string _clickedName = "";//用于保存内容的名称
        public float _fViewborder = 0f;//保存模板可视区域的边界
        private bool _templateViewVisible;//隐藏和显示模板可视区
        private int _templateViewSize;//模板可视区的大小
        /// <summary>
        /// Static list shared by all instances. It holds strong references, so an instance stays
        /// reachable until Dispose removes it.
        /// </summary>
        private static readonly List<UCZiBiaoToolBar> s_toolBars = new List<UCZiBiaoToolBar>();//保存ToolBar控件的列表

        private int _controlHeight;//控件的高度
        public delegate void delegateClickTabItem(int subID, string name);
        /// <summary>
        /// Backing delegate for the ClickTabItem event, invoked after a non-title tab has been
        /// focused.
        /// </summary>
        private delegateClickTabItem _clickTabItem;//选项卡被点击时的回调

        private GroupOfTabStructure _tabs = new GroupOfTabStructure();//保存选项卡的列表
        private TabStructure _tabStructure = new TabStructure();//单个的选项卡结构
        private TabStructure _fillTabStructure = new TabStructure();//填充选项卡结构
        #endregion
        #region 函数声明区
        public UCZiBiaoToolBar()
        {
            //如果不是在设计器中显示的控件那么就将当前控件注册到列表中
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                // Designer instances are left out so ReloadAll only reaches controls created at
                // run time.
                s_toolBars.Add(this);
            }
            //reload函数用于重置状态
            Reload();
        }

        protected override void Dispose(bool disposing)
        {
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                s_toolBars.Remove(this);
            }
            base.Dispose(disposing);
            // Subscribers are dropped on disposal so the delegate no longer keeps their targets
            // reachable.
            _clickTabItem = null;
        }

        public static void ReloadAll()
        {
            // Each registered control is reloaded with its own Height and Font.
            foreach( var v in s_toolBars)
            {
                v.Reload();
            }
        }

        public void Reload()
        {
            ReloadInternal(true);
        }

        /// <summary>
        /// With needRender false the tabs are laid out without a repaint request.
        /// </summary>
        private void ReloadInternal(bool needRender)
        {
            //计算选项卡组内的各个选项卡的布局
            //以便可以正确的绘制各个选项卡
            _controlHeight = Height;
            // A temporary Graphics is used only to measure text. Layout starts at x = 0, y = 0 and
            // uses the current Height, so a size or font change leaves the rects stale until the
            // next Reload.
            using (Graphics g = CreateGraphics())
            using (Font font = new Font("微软雅黑", Font.Size, FontStyle.Bold))
            {
                int x = 0;
                _tabs.ComputeTabBounds(g, font, ref x, 0, _controlHeight);
            }

            if (needRender)
            {
                // Invalidate schedules a repaint, which reaches DrawTabs through
                // OnPaintBackground.
                Invalidate();
            }
        }

        private TabClicked HitTestTab(Point clientPoint)
        {
            return _tabs.FindTabClicked(clientPoint);
        }
        //设置被点击的标签页名称
        public void SetTabClick(string sClickName)
        {
            _clickedName = sClickName;
            _tabs.SetFocusTab(sClickName);
            // This ends in Reload, which redoes the layout and invalidates the control so the new
            // focus colour shows.
            ResetTabsBoundsAndReDrawAll(false, true);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            //获取鼠标点击位置选项卡区域的信息
            TabClicked tab = HitTestTab(e.Location);
            //如果点击的位置在选项卡区域内则执行下面的代码
            if (tab.isValid)
            {
                //如果点击了指标菜单，那么就隐藏模板可视区
                if (_tabs[tab.indexClicked].name == "指标")
                {
                    // Clicking the 指标 title always hides the template area and returns before any
                    // focus change or callback.
                    _templateViewVisible = false;
                    Reload();
                    return;
                }
                //如果点击的是模板菜单那就切换模板可视区
                if (_tabs[tab.indexClicked].name == "模板")
                {
                    // Clicking 模板 toggles the flag, so two clicks bring back the earlier state.
                    if (_templateViewVisible)
                    {
                        _templateViewVisible = false;
                    }
                    else
                    {
                        _templateViewVisible = true;
                    }
                    Reload();
                    return;
                }
                //开始设置内容名称和索引信息
                SetTabClick(tab.listTabs[tab.indexClicked].name);
                OnChange();
                if (_clickTabItem != null)//执行被选中的选项卡的事件
                {
                    // Subscribers get the index within the whole group, title tabs included,
                    // together with the tab's name.
                    _clickTabItem(tab.indexClicked, tab.listTabs[tab.indexClicked].name);
                }
            }
        }

        #region 开启OnChange事件
        //声明事件
        public event delegateClickTabItem ClickTabItem
        {
            // Handlers are combined into the private delegate, which Dispose clears.
            add
            {
                _clickTabItem += value;
            }
            remove
            {
                _clickTabItem -= value;
            }
        }
        private void OnChange()
        {
            //通知控件重绘
            Invalidate();
        }
        #endregion
        #region 绘制

        /// <summary>
        /// Tabs are painted in the background pass after the base background, so the background
        /// does not cover them.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            //先绘制选项卡下方的界面，然后再绘制选项卡
            base.OnPaintBackground(pevent);

            //创造绘图环境
            Graphics g = pevent.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            //设置矩形边框样式
            using (Pen pen_border_withAlpha = new Pen(Color.FromArgb(65, 255, 255, 255)))
            using (Brush brush = new SolidBrush(ForeColor))
            using (Brush brush_focused = new SolidBrush(Color.Orange))
            using (Brush brush_titleButton = new SolidBrush(Color.FromArgb(255, 165, 0)))
            //创建文本格式化的模板类
            using (StringFormat sf = new StringFormat())
            //创建字体描述的模板类，字体的大小为控件字体的大小
            using (Font font = new Font("微软雅黑", Font.Size, FontStyle.Bold))
            {
                //对文本进行垂直定位，单词顺序方向是由右到左，垂直格式化文本
                sf.Alignment = StringAlignment.Near;
                sf.LineAlignment = StringAlignment.Center;
                // These flags only hold until DrawVerticalString clears them on the first drawn
                // tab; the actual turn of the text comes from the rotation.
                sf.FormatFlags = StringFormatFlags.DirectionRightToLeft |
                    StringFormatFlags.DirectionVertical;
                //绘制标签页组（指标和模板）
                _tabs.DrawTabs(g, font, brush,brush_focused,brush_titleButton,pen_border_withAlpha,sf);
            }
        }

        #endregion
        /// <summary>
        /// 重新布置绘制区域，当tab项目修改过后，需要重新布置。
        /// </summary>
        public void ResetTabsBoundsAndReDrawAll(bool needClearByBackColor, bool needRender)
        {
            Reload();
        }

        /// <summary>
        /// Whenever the base class resets its buffered graphics, the tabs are laid out again
        /// through Reload.
        /// </summary>
        protected override void OnBufferedGraphicsReseted()
        {
            base.OnBufferedGraphicsReseted();
            ResetTabsBoundsAndReDrawAll(true, false);
        }

        #endregion
    }
}
