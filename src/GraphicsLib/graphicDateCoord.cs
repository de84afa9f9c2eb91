/*
 * Draws the date axis of a chart as labels and divider lines, one set per date level of a
 * coordType, onto the dynamic Graphics stored by setGfx. paintAll copies the parent's bitmapFloat
 * over the axis strip on the static Graphics, draws a top border and then calls drawDate, while
 * onPaint only calls drawDateDynamic. setGfx has to run before either paint path, since both use
 * the stored Graphics objects. Both drawing methods walk the levels from the last one down to zero
 * and branch on minute, day or year, and week or month level types. They use indexToX to turn a
 * bar index into a pixel position.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows;

namespace GraphicsLib
{
    public class graphicDateCoord
    {
        graphicView m_parent;
        /// <summary>
        /// The axis strip: drawing is bounded horizontally by Left and Right, and vertically runs
        /// from Y to Bottom.
        /// </summary>
        RectangleF m_rect;		// 坐标所跨区域的尺寸
        Graphics m_gfxDyn;		// 动态图形的绘图句柄
        Graphics m_gfxSta;		// 静态图形的绘图句柄
        Pen m_pen;
        coordType m_cType;		// 坐标类型
        int m_beginIndex;		// 起始坐标位置
        int m_drawBeginIndex;
        int m_drawEndIndex;
        /// <summary>
        /// Overwritten for every label drawn, with X as the OLE automation date of today plus
        /// level.index days and Y as 0.
        /// </summary>
        PointF m_point;			// 当前点(日期和数值)
        /// <summary>
        /// Pixel width of one index slot, used by indexToX and to size multi-slot spans.
        /// </summary>
        float m_pointDistance;	// 坐标上每个点的横向距离

        public graphicDateCoord(graphicView parent)
        {
            m_parent = parent;
            // This gray pen is used for every border, tick and divider line.
            m_pen = new Pen(Color.Gray);
        }

        public PointF CurPoint
        {
            get { return m_point; }
            set { m_point = value; }
        }
        public int CurIndex
        {
            get { return m_beginIndex; }
            set { m_beginIndex = value; }
        }
        public RectangleF Rect
        {
            get { return m_rect; }
            set { m_rect = value; }
        }
        public float PointDistance
        {
            get { return m_pointDistance; }
            set { m_pointDistance = value; }
        }
        public coordType CType
        {
            get { return m_cType; }
            set { m_cType = value; }
        }
        public void setGfx(Graphics gfxDynamic, Graphics gfxStatic)
        {
            m_gfxDyn = gfxDynamic;
            m_gfxSta = gfxStatic;
        }
        public void onPaint()
        {
            drawDateDynamic();
        }
        public void paintAll()
        {
            clearBackground();
            drawDate();
        }
        public void setDrawRange(int beginIndex, int endIndex)
        {
            m_drawBeginIndex = beginIndex;
            m_drawEndIndex = endIndex;
        }
        /// <summary>
        /// Restores the strip by drawing the parent's bitmapFloat from x = 0 at the strip's top, at
        /// the bitmap's own width and the strip's height. It then draws the top border line across
        /// the strip.
        /// </summary>
        void clearBackground()
        {
            Bitmap bitmap = m_parent.bitmapFloat;
            Graphics gfx = m_gfxSta;

            gfx.DrawImage(bitmap, 0, m_rect.Y, bitmap.Width, m_rect.Height);

            gfx.DrawLine(m_pen, m_rect.X, m_rect.Y, m_rect.Right, m_rect.Y);
        }

        /// <summary>
        /// Returns the pixel X of the centre of slot index. With the form's m_comofirmConnectID
        /// set, the origin is m_BeginPositionPrice. Otherwise the origin is rect Left plus the
        /// parent's leftWidth, with a 0.001 offset added. For example, Left 0, leftWidth 60,
        /// distance 8 and index 3 give 60 + 3.5*8 + 0.001 = 88.001, which callers truncate to 88.
        /// </summary>
        float indexToX(int index)
        {
            EchartOCX  f = m_parent.m_parentForControl.parentForm as EchartOCX;
            if (f.m_comofirmConnectID)
            {
                return (f.m_BeginPositionPrice) + ((index + 0.5f) * m_pointDistance);
            }
            return (m_rect.Left + m_parent.leftWidth) + ((index + 0.5f) * m_pointDistance + 0.001f);
        }
        void drawDateDynamic()
        {
            // Sets the direction in which the coordType stacks its levels before they are read.
            // drawDate uses the opposite direction, 1.
            m_cType.stackDirection(-1);
            // One rectangle is shared by every level and iteration, so Width keeps the last value
            // assigned in a span branch and otherwise stays 10.
            Rectangle rect = new Rectangle((int)(0 - 5), (int)m_rect.Top, 10, 10);

            for (int j = m_cType.levelCount - 1; j >= 0; j--)
            {
                coordType.dateLevel level = m_cType.get_level(j);
                level.reset();
                int i = 0;

                // next() is called at most levelCount + 1 times per level, so with levelCount 3 no
                // level yields more than 4 entries here, even if it has more.
                for (; i <= m_cType.levelCount; i++)
                {
                    if (level.next())
                    {
                        // Publishes the current entry's index on the coordType; the month test
                        // below reads it back through m_cType.index.
                        m_cType.index = level.index;
                        m_point = new PointF((float)DateTime.Now.AddDays(level.index).ToOADate(), 0);

                        if (m_cType.isMinuteLevel)
                        {


                            // Minute entries start at the slot centre, and the tick and label go
                            // at rect.X + rect.Width.
                            rect.X = (int)(indexToX(level.index));


                            // For types other than d1, the span starts width slots earlier and
                            // covers width slots, so the tick lands at its end. With origin 60,
                            // distance 8, index 10 and width 5, X = 60 + 5.5*8 = 104 and Width =
                            // 40, putting the tick at 144.
                            if (m_cType != CoordTypeList.d1)
                            {
                                rect.X = (int)(indexToX(level.index - level.width));
                                rect.Width = (int)((m_pointDistance * level.width));
                            }

                            // Skips entries lying wholly left of or right of the strip.
                            if (rect.X + rect.Width <= m_rect.Left || rect.X >= m_rect.Right)
                            {
                                continue;
                            }

                            // Draws a one-pixel tick at the bottom edge, with the label 2 px to
                            // its right and 17 px above the bottom.
                            m_gfxDyn.DrawLine(m_pen, rect.X + rect.Width, m_rect.Bottom - 1, rect.X + rect.Width, m_rect.Bottom);
                            m_gfxDyn.DrawString(level.memento.ToString(),
                                m_parent.m_parentForControl.Font,
                                Brushes.White,
                                rect.X + rect.Width + 2.0f,
                                m_rect.Bottom - 16 - 1);
                        }
                        else if (m_cType.isDayLevel || m_cType.isYearLevel)
                        {
                            rect.X = (int)indexToX(level.index);

                            // Year entries are skipped when
                            // M14SGCVHKf1uT2hbzEe.i2jPEhWAuo(level.value) is false or the value is
                            // 0.
                            if (m_cType.isYearLevel && (!M14SGCVHKf1uT2hbzEe.i2jPEhWAuo(level.value) || level.value == 0))
                                continue;

                            // Only d1 moves X back to the start of a width-slot span here, which
                            // is the opposite of the minute branch's test.
                            if (m_cType == CoordTypeList.d1)
                            {
                                rect.X = (int)(indexToX(level.index - level.width));
                                rect.Width = (int)((m_pointDistance * level.width));
                            }

                            // 画区域线
                            if (rect.X >= m_rect.Left
                                && rect.X <= m_rect.Right)
                            {
                                // A full-height divider is drawn only when X is inside the strip,
                                // but the label below is drawn anyway. The label is centred half a
                                // slot right of X and sits 39 px above the bottom.
                                m_gfxDyn.DrawLine(m_pen,
                                    rect.X, m_rect.Y, rect.X, m_rect.Bottom);
                            }
                            m_gfxDyn.DrawString(level.memento.ToString(),
                                m_parent.m_parentForControl.Font,
                                Brushes.White,
                                (rect.X + m_pointDistance / 2.0f) - 0.5f,
                                m_rect.Bottom - 39,
                                 new StringFormat()
                                {
                                    Alignment = StringAlignment.Center,
                                    FormatFlags = StringFormatFlags.NoClip
                                                    | StringFormatFlags.MeasureTrailingSpaces
                                                    | StringFormatFlags.NoWrap
                                                    | StringFormatFlags.LineLimit
                                }
                                );
                        }
                        else if (m_cType.isWeekLevel || m_cType.isMonthLevel)
                        {

                            // 有效范围判定
                            if (j != m_cType.levelCount - 1 && level.index < m_parent.m_EchartOCX.DrawBeginDate + 11d)
                                continue;

                            // The check above skips entries with an index below DrawBeginDate + 11
                            // on every level except the outermost one (j = levelCount - 1).
                            rect.X = (int)indexToX(level.index);

                            // On month types, only entries whose index is a multiple of 12 are
                            // drawn, so index 24 is drawn and 25 is skipped.
                            if (m_cType.isMonthLevel && m_cType.index % 12 != 0)
                                continue;

                            // 画区域线
                            if (rect.X >= m_rect.Left
                                && rect.X <= m_rect.Right)
                            {
                                // The divider is left out only when this object is the parent's
                                // dateCoord and the type is m1; the label is still drawn.
                                if (this != m_parent.dateCoord || m_cType != CoordTypeList.m1)
                                    m_gfxDyn.DrawLine(m_pen, rect.X, m_rect.Y, rect.X, m_rect.Bottom);
                            }
                            m_gfxDyn.DrawString(level.memento.ToString(),
                                m_parent.m_parentForControl.Font,
                                 Brushes.White,
                                (rect.X + m_pointDistance / 2.0f) - 0.5f,
                                m_rect.Bottom - 39,
                                 new StringFormat()
                                 {
                                     Alignment = StringAlignment.Center,
                                     FormatFlags = StringFormatFlags.NoClip
                                                    | StringFormatFlags.MeasureTrailingSpaces
                                                    | StringFormatFlags.NoWrap
                                                    | StringFormatFlags.LineLimit
                                 }
                                 );
                        }
                    }
                    else
                        break;
                }
            }
        }

        /// <summary>
        /// Draws the same labels and lines as drawDateDynamic, with two differences: levels are
        /// stacked in direction 1, and minute entries with absIndex 0 are not widened into spans.
        /// </summary>
        public void drawDate()
        {
            m_cType.stackDirection(1);
            Rectangle rect = new Rectangle((int)(0 - 5), (int)m_rect.Top, 10, 10);

            for (int j = m_cType.levelCount - 1; j >= 0; j--)
            {
                coordType.dateLevel level = m_cType.get_level(j);
                // reset() rewinds the level so next() starts from its first entry on every call.
                level.reset();
                int i = 0;

                for (; i <= m_cType.levelCount; i++)
                {
                    if (level.next())
                    {
                        m_cType.index = level.index;
                        m_point = new PointF((float)DateTime.Now.AddDays(level.index).ToOADate(), 0);

                        if (m_cType.isMinuteLevel)
                        {
                            rect.X = (int)(indexToX(level.index));

                            // An entry with absIndex 0 stays at its slot centre, with rect.Width
                            // left as it was. Other entries on non-d1 types become spans ending at
                            // the tick.
                            if (m_cType != CoordTypeList.d1
                                && level.absIndex != 0)
                            {
                                //考虑是周期线的时候，非1日线，
                                rect.X = (int)indexToX(level.index - level.width);
                                rect.Width = (int)(m_pointDistance * level.width);
                            }

                            // Entries whose span lies entirely outside the strip are skipped
                            // before anything is drawn.
                            if (rect.X + rect.Width <= m_rect.Left || rect.X >= m_rect.Right)
                            {
                                continue;
                            }

                            m_gfxDyn.DrawLine(m_pen,
                                rect.X + rect.Width,
                                m_rect.Bottom - 1,
                                rect.X + rect.Width,
                                m_rect.Bottom);

                            m_gfxDyn.DrawString(level.memento.ToString(),
                                m_parent.m_parentForControl.Font,
                                Brushes.White,
                                rect.X + rect.Width + 2.0f,
                                m_rect.Bottom - 16 - 1);


                        }
                        else if (m_cType.isDayLevel || m_cType.isYearLevel)
                        {

                            rect.X = (int)indexToX(level.index);

                            // Year entries follow the same skip rule as in drawDateDynamic: an
                            // i2jPEhWAuo check that fails, or a value of 0.
                            if (m_cType.isYearLevel
                                && (!M14SGCVHKf1uT2hbzEe.i2jPEhWAuo(level.value)
                                || level.value == 0))
                                continue;

                            if (m_cType == CoordTypeList.d1)
                            {
                                rect.X = (int)(indexToX(level.index - level.width));
                                rect.Width = (int)(m_pointDistance * level.width);
                            }

                            // 画区域线
                            if (rect.X >= m_rect.Left
                                && rect.X <= m_rect.Right)
                            {
                                // The divider spans the strip's full height and is drawn only when
                                // X lies between Left and Right inclusive.
                                m_gfxDyn.DrawLine(m_pen,
                                    rect.X,
                                    m_rect.Y,
                                    rect.X,
                                    m_rect.Bottom);
                            }

                            m_gfxDyn.DrawString(level.memento.ToString(),
                                m_parent.m_parentForControl.Font,
                                Brushes.White,
                                (rect.X + m_pointDistance / 2.0f) - 0.5f,
                                m_rect.Bottom - 39,
                                 new StringFormat()
                                {
                                    Alignment = StringAlignment.Center,
                                    FormatFlags = StringFormatFlags.NoClip
                                                    | StringFormatFlags.MeasureTrailingSpaces
                                                    | StringFormatFlags.NoWrap
                                                    | StringFormatFlags.LineLimit

                                }
                                );
                        }
                        else if (m_cType.isWeekLevel || m_cType.isMonthLevel)
                        {

                            // 有效范围判定
                            if (j != m_cType.levelCount - 1 && level.index < m_parent.m_EchartOCX.DrawBeginDate + 11d)
                                continue;

                            // Week and month entries are placed at their slot centre and never
                            // widened, so rect.Width does not affect their position.
                            rect.X = (int)indexToX(level.index);

                            // This reads m_cType.index, which was set from level.index at the top
                            // of this iteration.
                            if (m_cType.isMonthLevel && m_cType.index % 12 != 0)
                                continue;

                            // 画区域线
                            if (rect.X >= m_rect.Left
                                && rect.X <= m_rect.Right)
                            {
                                // The m1 date coordinate of the parent gets labels without divider
                                // lines.
                                if (this != m_parent.dateCoord || m_cType != CoordTypeList.m1)
                                    m_gfxDyn.DrawLine(m_pen,
                                        rect.X,
                                        m_rect.Y,
                                        rect.X,
                                        m_rect.Bottom);
                            }

                            // The label is centred with no clipping or wrapping, so it may extend
                            // past the strip edges.
                            m_gfxDyn.DrawString(level.memento.ToString(),
                                 m_parent.m_parentForControl.Font,
                                 Brushes.White,
                                (rect.X + m_pointDistance / 2.0f) - 0.5f,
                                m_rect.Bottom - 39,
                                 new StringFormat()
                                {

                                    Alignment = StringAlignment.Center,
                                    FormatFlags = StringFormatFlags.NoClip
                                                    | StringFormatFlags.MeasureTrailingSpaces
                                                    | StringFormatFlags.NoWrap
                                                    | StringFormatFlags.LineLimit
                                }
                                );
                        }
                    }
                    else
                        break;
                }
            }
        }
    }
}
