/*
 * Holds one set of System.Drawing brushes, pens, fonts and string formats, all null until
 * SetOrChangePublicElement fills them. That method first calls InitializeSchemeColors for the
 * scheme-dependent brushes and pens, then builds the user-line pens, fonts and text formats
 * itself. GetColor_OutLine and GetColor_OutLine_Reverse read colours from Pen_OutLineArray,
 * shifting the index by Config.Data.QuoteColor.Frame. Because this is a struct it is copied by
 * value, so a copy taken before setup keeps its null fields.
 */
using System.Drawing;

namespace PublicLib
{
    // 绘图元素
    public partial struct OtherCompositePublicElement
    {        
        // 初始化背景图笔刷及价格涨、跌、平等 
        public System.Drawing.SolidBrush Brush_back;			
        // 焦点的背景色
        public SolidBrush brush_foceBack;
        /// <summary>
        /// Price and line brushes are set separately: the down price brush is Lime while the down
        /// line brush is Cyan.
        /// </summary>
        public SolidBrush Brush_UpPrice;
        public SolidBrush Brush_DownPrice;
        public SolidBrush Brush_BlancePrice;
        public SolidBrush Brush_UpLine;
        public SolidBrush Brush_DownLine;
        public SolidBrush Brush_Code;
        public SolidBrush Brush_Name;
        // 总金额和今日金额
        public SolidBrush Brush_TotalVol;
        public SolidBrush Brush_SubVol;

        /// <summary>
        /// 总成交
        /// </summary>
        public SolidBrush Brush_TotalPrice;
        /// <summary>
        /// 十字星
        /// </summary>
        public SolidBrush Brush_CrossCursor;

        /// <summary>
        /// 时间戳刷子
        /// </summary>
        public SolidBrush Brush_Time;
        /// <summary>
        /// 未知多空刷子
        /// </summary>
        public SolidBrush Brush_UnknowVol;

        /// <summary>
        /// 最新的成交量刷子
        /// </summary>
        public SolidBrush Brush_NowAdd;

        public SolidBrush flagText;

        public SolidBrush Brush_ZSZ_LTSZ;

        /// <summary>
        /// 滑动窗口字体笔刷
        /// </summary>
        public SolidBrush Brush_slidewindows_fore;
        /// <summary>
        /// 滑动窗口背景笔刷
        /// </summary>
        public SolidBrush Brush_slidewindows_back;
        /// <summary>
        /// 停牌时画的笔刷
        /// </summary>
        public Brush Brush_GongShiIsInvalid;

        /// <summary>
        /// 活动的标题栏的字体颜色
        /// </summary>
        public SolidBrush Brush_titlebarfade_fore;

        /// <summary>
        /// 按钮字体色
        /// </summary>
        public SolidBrush Brush_button_color;
        /// <summary>
        /// 按键底色
        /// </summary>
        public SolidBrush Brush_button_down_color;
        /// <summary>
        /// 走势图价格
        /// </summary>
        public SolidBrush Brush_TrendTxt_color;
        public SolidBrush Brush_TrendValue_ZF;
        public SolidBrush Brush_TradeBK_color;

        /// <summary>
        /// 高亮选择线条颜色
        /// </summary>
        public Pen Pen_userLineFocusePen;
        /// <summary>
        /// 选择线条颜色
        /// </summary>
        public Pen Pen_userLinePen;
        /// <summary>
        /// 选择线条颜色
        /// </summary>
        public Pen Pen_userLinePen2;

        /// <summary>
        /// 临时 高亮选择线条颜色
        /// </summary>
        public Pen Pen_tempUserLinePen;
        /// <summary>
        /// 临时 选择线条颜色
        /// </summary>
        public Pen Pen_tempUserLinePen2;

        /// <summary>
        /// 滑动窗口边框
        /// </summary>
        public Pen Pen_slidewindows_bord;

        /// <summary>
        /// Created in SetOrChangePublicElement as SimSun in points: 9 for coordinates and formulas,
        /// 10.5 for font_SI.
        /// </summary>
        public Font font_Coord;
        public Font font_Formula;
        public Font font_SI;
        // 初始化各种画笔及格式
        // 背景图外框颜色 
        public Pen Pen_FocusBorder;
        /// <summary>
        /// A pen, set to Black like Brush_back.
        /// </summary>
        public Pen Pen_BackBrush;
        public Pen Pen_border;
        public Pen Pen_UpPrice;					// 涨价画笔
        public Pen Pen_DownPrice;					// 跌价画笔
        public Pen Pen_BanlancePrice;					// 平价画笔
        
        // 虚线画笔，垂直线市场5分钟一条，水平线以10%的价格为一条
        public Pen Pen_TrendChart_DotLine;	
        //焦点边框颜色
        public Pen Pen_focusframe;
        /// <summary>
        /// 居中画笔
        /// </summary>
        public StringFormat sfCenter;
        /// <summary>
        /// Both formats centre text vertically; sfRightCenter aligns it to the far edge and
        /// sfLeftCenter to the near edge.
        /// </summary>
        public StringFormat sfRightCenter;
        public StringFormat sfLeftCenter;
        /// <summary>
        /// 线条颜色
        /// </summary>
        public Pen[] Pen_OutLineArray;


        /// <summary>
        /// Returns a frame line colour by shifting the caller's index by the configured Frame value
        /// and wrapping it over Pen_OutLineArray; SetOrChangePublicElement must run first, or the
        /// array is null and this throws.
        /// </summary>
        public Color GetColor_OutLine(int index)
        {
            // Below 5, Frame offsets the index: index 3 with Frame 4 gives 7, which wraps to 1
            // (Yellow).
            if (Config.Data.QuoteColor.Frame < 5)
            {
                index += Config.Data.QuoteColor.Frame;
            }
            else
            {
                // From 5 up, the input is ignored and index 4 (Cyan) is used.
                index = 4;
            }
            // With six pens this keeps a non-negative index in 0 to 5; a negative sum stays
            // negative after %, and the array access then throws.
            index %= this.Pen_OutLineArray.Length;
            return this.Pen_OutLineArray[index].Color;
        }

        /// <summary>
        /// Same lookup, but the input is first folded into 0 to 3, and a Frame of 5 or more falls
        /// back to index 0 instead of 4.
        /// </summary>
        public Color GetColor_OutLine_Reverse(int index)
        {
            // For example, index 10 becomes 2; with Frame 3 that gives 5, which is Red.
            index = index % 4;
            if (Config.Data.QuoteColor.Frame < 5)
            {
                index += Config.Data.QuoteColor.Frame;
            }
            else
            {
                // A Frame of 5 or more returns White whatever index was passed.
                index = 0;
            }
            index %= this.Pen_OutLineArray.Length;
            return this.Pen_OutLineArray[index].Color;
        }

        // 初始化配色方案颜色
        private void InitializeSchemeColors()
        {
            Brush_back = new SolidBrush(Color.Black);
            brush_foceBack = new SolidBrush(Color.FromArgb(0, 0, 128));
            Brush_UpPrice = new SolidBrush(Color.Red);
            Brush_DownPrice = new SolidBrush(Color.Lime);
            Brush_BlancePrice = new SolidBrush(Color.White);
            Brush_UpLine = new SolidBrush(Color.Red);
            Brush_DownLine = new SolidBrush(Color.Cyan);
            Brush_Code = new SolidBrush(Color.Yellow);
            Brush_Name = new SolidBrush(Color.Yellow);
            Brush_TotalVol = new SolidBrush(Color.Yellow);
            Brush_SubVol = new SolidBrush(Color.Yellow);
            Brush_TotalPrice = new SolidBrush(Color.Cyan);
            Brush_CrossCursor = new SolidBrush(Color.White);
            Brush_Time = new SolidBrush(Color.Gray);
            Brush_UnknowVol = new SolidBrush(Color.White);
            Brush_NowAdd = new SolidBrush(Color.Magenta);
            flagText = new SolidBrush(Color.White);
            Brush_ZSZ_LTSZ = new SolidBrush(Color.Yellow);
            Brush_slidewindows_fore = new SolidBrush(Color.White);
            Brush_slidewindows_back = new SolidBrush(Color.FromArgb(30, 30, 30));
            // The object is a SolidBrush but the field has base type Brush, so its Color is only
            // reachable through a cast.
            Brush_GongShiIsInvalid = new SolidBrush(Color.Gray);
            Brush_titlebarfade_fore = new SolidBrush(Color.White);
            Brush_button_color = new SolidBrush(Color.FromArgb(64, 64, 64));
            Brush_button_down_color = new SolidBrush(Color.FromArgb(96, 96, 96));
            Brush_TrendTxt_color = new SolidBrush(Color.Silver);
            Brush_TrendValue_ZF = new SolidBrush(Color.White);
            Brush_TradeBK_color = new SolidBrush(Color.Black);
            Pen_UpPrice = new Pen(Color.Red);
            Pen_DownPrice = new Pen(Color.Cyan);
            Pen_BanlancePrice = new Pen(Color.White);
            Pen_border = new Pen(Color.DarkRed);
            Pen_BackBrush = new Pen(Color.Black);
            Pen_FocusBorder = new Pen(Color.White);
            Pen_focusframe = new Pen(Color.Yellow);
            // Dotted dark red pen for the trend chart's grid lines.
            Pen_TrendChart_DotLine = new Pen(Color.DarkRed) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot };
            // Index order is 0 White, 1 Yellow, 2 Magenta, 3 Lime, 4 Cyan, 5 Red; GetColor_OutLine
            // and its reverse depend on these six slots.
            Pen_OutLineArray = new[] { new Pen(Color.White), new Pen(Color.Yellow), new Pen(Color.Magenta), new Pen(Color.Lime), new Pen(Color.Cyan), new Pen(Color.Red) };
        }

        /// <summary>
        /// 建立（或按配色方案重建）画刷、画笔、字体和文字格式
        /// </summary>
        public void SetOrChangePublicElement()
        {
            // Scheme colours come first, then the pens, fonts and formats that are the same for
            // every scheme; each call replaces all fields with new instances.
            InitializeSchemeColors();
            // The focused user line is orange with width 2; plain and temporary user lines have
            // width 1, each with a dashed second variant.
            Pen_userLineFocusePen = new Pen(Color.Orange, 2);
            Pen_userLinePen = new Pen(Color.Yellow);
            Pen_userLinePen2 = new Pen(Color.Yellow) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash };
            Pen_tempUserLinePen = new Pen(Color.Gray);
            Pen_tempUserLinePen2 = new Pen(Color.Gray) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash };
            Pen_slidewindows_bord = new Pen(Color.Gray);
            font_Coord = new Font("SimSun", 9f);
            font_Formula = new Font("SimSun", 9f);
            font_SI = new Font("SimSun", 10.5f);
            // Alignment is horizontal and LineAlignment vertical, so sfCenter centres text both
            // ways within a layout rectangle.
            sfCenter = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            sfRightCenter = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center };
            sfLeftCenter = new StringFormat { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Center };
        }
    }
}
