/*
 * Drives the grid control and its scroll bars by raising their protected mouse handlers through
 * reflection and reading private fields, then checks selection, sorting, header resizing,
 * scrolling with hit testing, drawing of scrolled, hidden and fixed columns, and column removal.
 * Tests that need layout or painting host the grid in a shown form so that handles and sizes
 * exist. The drawing tests take a bitmap of the row panel and treat any pixel whose red component
 * exceeds 128 as drawn text.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalroVel.UI.Grid;
using CalroVel.UI.Scroll;
using Xunit;

namespace GoldTradeQuoteUi.Tests
{
    public class GridViewTests
    {
        /// <summary>
        /// Builds the common fixture: a 600×200 form filled by a grid with a 100-wide text column
        /// and an 80-wide decimal column, and rows "name0", "name1", … priced i × 10. The form is
        /// shown before returning so the row panel has its size.
        /// </summary>
        private static GridView ShowGrid(Form form, int rows)
        {
            GridView grid = new GridView { Dock = DockStyle.Fill };
            form.ClientSize = new Size(600, 200);
            form.Controls.Add(grid);
            grid.Columns.Add("Name", "名称", 0, GridViewLevelAlignment.Near, 100);
            grid.Columns.Add("Price", "价格", 0, GridViewLevelAlignment.Center, 80);
            for (int i = 0; i < rows; i++)
            {
                grid.Rows.Add(new Row(new object[] { "name" + i, (decimal)(i * 10) }));
            }
            form.Show();
            return grid;
        }

        [Fact]
        public void ClickOnRowSelectsItAndRaisesSelectedIndexChanged()
        {
            using (Form form = new Form())
            {
                GridView grid = ShowGrid(form, 3);
                object sender = null;
                grid.SelectedIndexChanged += (s, e) => sender = s;
                // Row clicks go to the inner row panel, not the grid, so its coordinates start
                // below the header.
                Control content = UiHelper.Field<Panel>(grid, "panelContainer");

                // With rows 25 pixels high (the content size asserted in the scrolling test), y =
                // 30 falls in the second row: 30 / 25 = 1.
                UiHelper.Raise(content, "OnMouseDown", UiHelper.Mouse(10, 30));

                Assert.Equal(1, grid.SelectedIndex);
                // The event's sender is the new selected index, not the grid.
                Assert.Equal(1, sender);
                Assert.Equal("name1", grid.SelectedRows[0].Cells["Name"].Value);
                Assert.Equal(1, grid.SelectedRows.Length);

                // A click on the selected row clears the selection.
                UiHelper.Raise(content, "OnMouseDown", UiHelper.Mouse(10, 30));
                Assert.Equal(-1, grid.SelectedIndex);
                Assert.Empty(grid.SelectedRows);
            }
        }

        /// <summary>
        /// Sorting works on the row data alone, so no form or handle is created.
        /// </summary>
        [Fact]
        public void SortOrdersByTheCellType()
        {
            GridView grid = new GridView();
            grid.Columns.Add("Code", "", 0, GridViewLevelAlignment.Near);
            grid.Columns.Add("Price", "", 0, GridViewLevelAlignment.Center);
            foreach (int n in new[] { 9, 10, 2 })
            {
                grid.Rows.Add(new Row(new object[] { n.ToString(), (decimal)n }));
            }

            // Column 1 holds decimals, so the automatic mode compares numbers: 9, 10, 2 becomes 2,
            // 9, 10.
            grid.Rows.Sort(SortMode.Automatic, 1);
            Assert.Equal(new object[] { 2m, 9m, 10m }, new object[] { grid.Rows[0][1].Value, grid.Rows[1][1].Value, grid.Rows[2][1].Value });
            // Sorting also renumbers each row's Index to its new position.
            Assert.Equal(new[] { 0, 1, 2 }, new[] { grid.Rows[0].Index, grid.Rows[1].Index, grid.Rows[2].Index });

            // Column 0 holds strings, so they order as text: "10" < "2" < "9", which puts "10"
            // first and "9" last.
            grid.Rows.Sort(SortMode.Automatic, 0);
            Assert.Equal("10", grid.Rows[0][0].Value);
            Assert.Equal("9", grid.Rows[2][0].Value);
        }

        [Fact]
        public void HeaderPressFindsTheColumnAndDragResizesIt()
        {
            using (Form form = new Form())
            {
                GridView grid = ShowGrid(form, 1);
                Control header = UiHelper.Field<Panel>(grid, "panelHeader");
                int pressed = -2;
                grid.ColumnWidthChanged += (index, location) => pressed = index;

                // Column 0 spans x 0–99 and column 1 spans 100–179, so x = 150 hits column 1, and
                // the press already reports its index.
                UiHelper.Raise(header, "OnMouseDown", UiHelper.Mouse(150, 5));
                Assert.Equal(1, pressed);
                // The drag is 20 pixels, and the expected width of 100 is the added 80 plus that
                // drag.
                UiHelper.Raise(header, "OnMouseMove", UiHelper.Mouse(170, 5));
                Assert.Equal(100, grid.Columns[1].Width);
                UiHelper.Raise(header, "OnMouseUp", UiHelper.Mouse(170, 5));
                // Releasing the button reports -1 as the end of the resize.
                Assert.Equal(-1, pressed);

                // x = 500 lies past the last column, which ends at 180, so no column index is
                // reported.
                UiHelper.Raise(header, "OnMouseDown", UiHelper.Mouse(500, 5));
                Assert.Equal(-1, pressed);
            }
        }

        [Fact]
        public void OverflowingRowsScrollAndTheHitTestFollows()
        {
            using (Form form = new Form())
            {
                // Thirty rows of 25 pixels need 750 pixels, more than the 200-high form, so the
                // vertical bar must appear.
                GridView grid = ShowGrid(form, 30);
                // Refreshing and pumping messages lets the layout pass show the bar before its
                // Visible flag is read.
                form.Refresh();
                Application.DoEvents();
                Control bar = UiHelper.Field<Control>(grid, "verticalScroll");
                Assert.True(bar.Visible);
                // The bar's content size is the row count times the row height: 30 × 25 = 750.
                Assert.Equal(30 * 25, UiHelper.Field<int>(bar, "m_ContentSize"));

                grid.FirstDisplayedScrollingRowIndex = 5;
                // HitTest takes grid coordinates, so the point just below the header maps to the
                // first displayed row, 5.
                Assert.Equal(5, grid.HitTest(10, grid.HeaderHeight + 3).RowIndex);

                // A delta of -120 is one wheel notch toward later rows.
                UiHelper.Raise(grid, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 50, -120));
                Assert.True(grid.FirstDisplayedScrollingRowIndex > 5);
                // y = 1 is inside the header, so no row is hit.
                Assert.Equal(-1, grid.HitTest(10, 1).RowIndex);
            }
        }

        [Fact]
        public void HoldingTheRightArrowScrollsToTheLastColumnAndItsCellsAreDrawn()
        {
            using (Form form = new Form { ClientSize = new Size(300, 200) })
            {
                // Turning off auto-resizing keeps the six columns at 100 pixels, 600 in all, wider
                // than the 300-wide form, so the horizontal bar is needed.
                GridView grid = new GridView { Dock = DockStyle.Fill, AutoResizeColumn = false };
                form.Controls.Add(grid);
                for (int c = 0; c < 6; c++)
                    grid.Columns.Add("C" + c, "H" + c, 0, GridViewLevelAlignment.Near, 100);
                grid.Rows.Add(new Row(new object[] { "a", "b", "c", "d", "e", "WWWW" }));
                form.Show();
                Application.DoEvents();
                Control bar = UiHelper.Field<Control>(grid, "horizontalScroll");
                Panel content = UiHelper.Field<Panel>(grid, "panelContainer");
                // A press near the bar's right end holds the right arrow; the loop keeps pumping
                // messages for two seconds so the hold-to-scroll timer can keep ticking.
                UiHelper.Raise(bar, "OnMouseDown", UiHelper.Mouse(bar.Width - 5, 5));
                DateTime end = DateTime.Now.AddSeconds(2);
                while (DateTime.Now < end)
                    Application.DoEvents();
                UiHelper.Raise(bar, "OnMouseUp", UiHelper.Mouse(bar.Width - 5, 5));
                // Scrolled fully right, the content offset equals the total column width minus the
                // visible width.
                UiHelper.Pump(() => grid.HorizontalContentLocation == 600 - content.Width, 3);

                // The last column now fills the right of the rows: its text is drawn there.
                using (Bitmap shot = new Bitmap(content.Width, content.Height))
                {
                    content.DrawToBitmap(shot, new Rectangle(0, 0, content.Width, content.Height));
                    // The last column then covers the rightmost 100 pixels; its "WWWW" is searched
                    // for in a 60-pixel strip inside it, within the first row.
                    Assert.Contains(Enumerable.Range(content.Width - 95, 60), x => Enumerable.Range(5, 15).Any(y => shot.GetPixel(x, y).R > 128));
                }
            }
        }

        [Fact]
        public void AHiddenColumnIsNotDrawn()
        {
            using (Form form = new Form { ClientSize = new Size(300, 200) })
            {
                GridView grid = new GridView { Dock = DockStyle.Fill };
                form.Controls.Add(grid);
                grid.Columns.Add("A", "A", 0, GridViewLevelAlignment.Near, 100);
                grid.Columns.Add("B", "B", 0, GridViewLevelAlignment.Near, 100);
                grid.Rows.Add(new Row(new object[] { "WWWW", "" }));
                form.Show();
                // The column is hidden after the form is shown, so the grid must react to the
                // change on a live handle.
                grid.Columns[0].Visible = false;
                Panel content = UiHelper.Field<Panel>(grid, "panelContainer");
                using (Bitmap shot = new Bitmap(content.Width, content.Height))
                {
                    content.DrawToBitmap(shot, new Rectangle(0, 0, content.Width, content.Height));
                    // Only column A held text, so the first 100 pixels must stay free of drawn
                    // text.
                    Assert.DoesNotContain(Enumerable.Range(0, 100), x => Enumerable.Range(5, 15).Any(y => shot.GetPixel(x, y).R > 128));
                }
            }
        }

        [Fact]
        public void FixedColumnsStayInEveryRowWhileTheOthersScroll()
        {
            using (Form form = new Form { ClientSize = new Size(300, 200) })
            {
                // One fixed column stays at the left while the other columns scroll.
                GridView grid = new GridView { Dock = DockStyle.Fill, FixedColumnCount = 1 };
                form.Controls.Add(grid);
                for (int c = 0; c < 4; c++)
                    grid.Columns.Add("C" + c, "H" + c, 0, GridViewLevelAlignment.Near, 100);
                grid.Rows.Add(new Row(new object[] { "WWWW", "", "WWWW", "" }));
                grid.Rows.Add(new Row(new object[] { "WWWW", "", "WWWW", "" }));
                form.Show();
                // Scrolling by exactly one column width moves the empty column 1 out of view and
                // brings column 2 beside the fixed column at x = 100.
                grid.HorizontalContentLocation = 100;
                Panel content = UiHelper.Field<Panel>(grid, "panelContainer");
                using (Bitmap shot = new Bitmap(content.Width, content.Height))
                {
                    content.DrawToBitmap(shot, new Rectangle(0, 0, content.Width, content.Height));
                    // Both rows show the fixed column at the left and the third column scrolled beside it.
                    foreach (int top in new[] { 5, 30 })
                        foreach (int left in new[] { 0, 100 })
                            Assert.Contains(Enumerable.Range(left, 95), x => Enumerable.Range(top, 15).Any(y => shot.GetPixel(x, y).R > 128));
                }
            }
        }

        [Fact]
        public void ScrollBarsHideForSmallContentPageWithASmallThumbAndReplaceTheirContent()
        {
            using (Form form = new Form { ClientSize = new Size(300, 200) })
            {
                // The scroll bars and the scroll container are tested on their own, without a
                // grid.
                HorizontalScroll horizontal = new HorizontalScroll { Width = 300, Height = 20 };
                VerticalScroll vertical = new VerticalScroll { Left = 280, Width = 20, Height = 200 };
                ScrollControl scroll = new ScrollControl { Top = 30, Size = new Size(200, 100) };
                form.Controls.AddRange(new Control[] { horizontal, vertical, scroll });
                form.Show();
                horizontal.InitSize(100, 300, 0);
                // A content size of 100 fits within the 300-pixel view, so the bar hides itself.
                Assert.False(horizontal.Visible);
                horizontal.InitSize(600, 300, 0);
                // A press on the track between the arrows does not start the hold-to-scroll timer.
                UiHelper.Raise(horizontal, "OnMouseDown", UiHelper.Mouse(150, 5));
                Assert.False(UiHelper.Field<Timer>(horizontal, "timerMouseHoldDown").Enabled);

                // A thumb under 10 pixels still pages when the track below it is pressed.
                vertical.InitSize(100000, 200, 0);
                UiHelper.Raise(vertical, "OnMouseDown", UiHelper.Mouse(5, 150));
                Timer down = UiHelper.Field<Timer>(vertical, "downTimer");
                Assert.True(down.Enabled);
                // The tick handler is invoked directly, so the test does not wait on the timer
                // interval.
                typeof(VerticalScroll).GetMethod("OnDownTimerTick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(vertical, new object[] { down, EventArgs.Empty });
                Assert.True(vertical.Value > 0);

                Label first = new Label(), second = new Label();
                // Assigning a second content control replaces the first: the first is taken out of
                // the container's controls and the second is added.
                scroll.ContentContrl = first;
                scroll.ContentContrl = second;
                Assert.DoesNotContain(first, scroll.Controls.Cast<Control>());
                Assert.Contains(second, scroll.Controls.Cast<Control>());
            }
        }

        [Fact]
        public void RemovingAColumnTakesItsCellsOutOfTheRows()
        {
            GridView grid = new GridView();
            foreach (string name in new[] { "A", "B", "C" })
                grid.Columns.Add(name, name, 0, GridViewLevelAlignment.Near, 50);
            grid.Rows.Add(new Row(new object[] { "a", "b", "c" }));
            // Removing the middle column drops its cell from each row, while the remaining cells
            // are still found by column name.
            grid.RemoveColumnAt(1);
            Assert.Equal(new object[] { "a", "c" }, new[] { grid.Rows[0].Cells["A"].Value, grid.Rows[0].Cells["C"].Value });
        }
    }
}
