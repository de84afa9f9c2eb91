/*
 * Exercises the skinned controls on their own, without the quote link. Each test hosts a control
 * in a shown form or dialog and drives it by raising protected event methods through
 * UiHelper.Raise or reflection. It then checks state, raised events or pixels from a DrawToBitmap
 * shot. Private fields such as a dialog's buttons and labels are read with UiHelper.Field.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using CalroVel.Engine.GoldTrade.View.NTControl.NTradeControl;
using ControlState = CalroVel.Engine.GoldTrade.View.NTControl.NTradeControl.ControlState;
using CalroVel.UI;
using GraphicsLib;
using Xunit;

namespace GoldTradeQuoteUi.Tests
{
    public class SkinControlTests
    {
        /// <summary>
        /// Each case names the button field to click and the result expected for that button set.
        /// For example, the second button of OKCancel gives Cancel.
        /// </summary>
        [Theory]
        [InlineData(MessageBoxButtons.OK, "btnButton1", DialogResult.OK)]
        [InlineData(MessageBoxButtons.OKCancel, "btnButton2", DialogResult.Cancel)]
        [InlineData(MessageBoxButtons.AbortRetryIgnore, "btnButton3", DialogResult.Ignore)]
        [InlineData(MessageBoxButtons.YesNoCancel, "btnButton1", DialogResult.Yes)]
        [InlineData(MessageBoxButtons.YesNo, "btnButton2", DialogResult.No)]
        [InlineData(MessageBoxButtons.RetryCancel, "btnButton1", DialogResult.Retry)]
        public void MessageBoxReturnsTheResultOfTheButtonClicked(MessageBoxButtons buttons, string button, DialogResult expected)
        {
            using (NTMessageBox box = new NTMessageBox("保存成功", "提示", buttons, MessageBoxIcon.Information))
            {
                Assert.Equal("保存成功", UiHelper.Field<Label>(box, "lblMessage").Text);
                Assert.Equal("提示", UiHelper.Field<Label>(box, "lblCaption").Text);
                NTButton clicked = UiHelper.Field<NTButton>(box, button);
                // ShowDialog blocks the test inside a modal loop. A WinForms Timer started on
                // Shown clicks the button 50 ms later from inside that loop, and it stops itself
                // first so it clicks only once.
                Timer timer = new Timer { Interval = 50 };
                timer.Tick += (s, e) => { timer.Stop(); clicked.PerformClick(); };
                box.Shown += (s, e) => timer.Start();
                Assert.Equal(expected, box.ShowDialog());
                // The clicked button's text is expected to be the result's enum name, for example
                // "Cancel".
                Assert.Equal(expected.ToString(), clicked.Text);
            }
        }

        [Fact]
        public void DropDownKeepsTheEditorWidthUnlessADroppedWidthIsSet()
        {
            using (Form form = new Form())
            {
                NTradeDateTimeEditor editor = new NTradeDateTimeEditor { Width = 120 };
                form.Controls.Add(editor);
                form.Show();
                int painted = 0;
                editor.Paint += (s, e) => painted++;
                // OnDropDown is protected on DateTimePicker, so it is invoked by reflection to put
                // the editor in its dropped state.
                typeof(DateTimePicker).GetMethod("OnDropDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(editor, new object[] { EventArgs.Empty });
                using (Graphics g = editor.CreateGraphics())
                {
                    // While dropped with no DroppedWidth, a paint keeps the width at 120. After
                    // DroppedWidth = 200, the next paint widens the editor to 200. Both raised
                    // paints reach the Paint handler, so the count is 2.
                    UiHelper.Raise(editor, "OnPaint", new PaintEventArgs(g, editor.ClientRectangle));
                    Assert.Equal(120, editor.Width);
                    editor.DroppedWidth = 200;
                    UiHelper.Raise(editor, "OnPaint", new PaintEventArgs(g, editor.ClientRectangle));
                    Assert.Equal(200, editor.Width);
                    Assert.Equal(2, painted);
                }
            }
        }

        [Fact]
        public void TreeNodesAreOwnerDrawnAndToolStripButtonsAreRedOnlyUnderTheMouse()
        {
            using (Form form = new Form { ClientSize = new Size(300, 200) })
            {
                NTTreeView tree = new NTTreeView { Dock = DockStyle.Fill };
                tree.Nodes.Add("品种设置").Nodes.Add("贵金属");
                int drawn = 0;
                tree.DrawNode += (s, e) => drawn++;
                NTToolStrip strip = new NTToolStrip();
                strip.Items.Add(new ToolStripButton("设置"));
                form.Controls.Add(tree);
                form.Controls.Add(strip);
                form.Show();
                // Refresh and DoEvents process the paint, so DrawNode fires only if the tree is
                // owner drawn.
                tree.Refresh();
                Application.DoEvents();
                Assert.True(drawn > 0);
                using (Bitmap shot = new Bitmap(strip.Width, strip.Height))
                {
                    strip.DrawToBitmap(shot, new Rectangle(0, 0, strip.Width, strip.Height));
                    // With no button under the mouse, no pixel along the strip's middle row may be
                    // pure red.
                    Assert.DoesNotContain(Enumerable.Range(0, strip.Width), x => shot.GetPixel(x, strip.Height / 2).ToArgb() == Color.Red.ToArgb());
                }

                // In the data management style a selected root keeps its text.
                tree.Styles = NTTreeView.TreeViewStyles.DataManageViewStyle;
                tree.SelectedNode = tree.Nodes[0];
                using (Bitmap shot = new Bitmap(tree.Width, tree.Height))
                {
                    tree.DrawToBitmap(shot, new Rectangle(0, 0, tree.Width, tree.Height));
                    Rectangle row = tree.Nodes[0].Bounds;
                    // Scans an 80 by 30 area from the root's bounds for any pixel whose red
                    // channel is below 100, that is, dark text still drawn on the selected root.
                    Assert.Contains(Enumerable.Range(row.X, 80), x => Enumerable.Range(row.Y, 30).Any(y => shot.GetPixel(x, y).R < 100));
                }
            }
        }

        [Fact]
        public void MessageBoxShowsOnlyTheButtonsOfItsSetAndCloseCancels()
        {
            using (NTMessageBox box = new NTMessageBox("?", "", MessageBoxButtons.YesNo, MessageBoxIcon.None))
            {
                box.Show();
                // For YesNo with no icon, the second button is shown while the third button and
                // the icon are hidden.
                Assert.True(UiHelper.Field<NTButton>(box, "btnButton2").Visible);
                Assert.False(UiHelper.Field<NTButton>(box, "btnButton3").Visible);
                Assert.False(UiHelper.Field<PictureBox>(box, "picIcon").Visible);
                UiHelper.Raise(UiHelper.Field<Label>(box, "lblClose"), "OnClick", EventArgs.Empty);
                Assert.Equal(DialogResult.Cancel, box.DialogResult);
            }
        }

        [Fact]
        public void CheckableButtonTogglesOnReleaseInsideAndRaisesItsEvents()
        {
            using (Form form = new Form())
            {
                ButtonCheckable button = new ButtonCheckable("切换") { Size = new Size(80, 30) };
                form.Controls.Add(button);
                form.Show();
                int changes = 0, clicks = 0;
                button.CheckStateChanged += (s, e) => changes++;
                button.Click += (s, e) => clicks++;

                // A release inside the 80x30 button checks it and sets Flat. A release at x 200,
                // outside, leaves Checked unchanged and sets Normal.
                UiHelper.Raise(button, "OnMouseUp", UiHelper.Mouse(10, 10));
                Assert.True(button.Checked);
                Assert.Equal(ButtonState.Flat, button.ButtonState);
                UiHelper.Raise(button, "OnMouseUp", UiHelper.Mouse(200, 10));
                Assert.True(button.Checked);
                Assert.Equal(ButtonState.Normal, button.ButtonState);
                // The silent setter adds no CheckStateChanged, so the count stays at the 1 raised
                // by the first release.
                button.SetCheckedStateWithoutFireEvent(false);
                Assert.Equal(1, changes);

                button.PerformClick();
                Assert.Equal(1, clicks);
            }
        }

        [Fact]
        public void ComboBoxStatesFollowTheMouseAndXmlItemsShowTheirTextAttribute()
        {
            using (Form form = new Form())
            {
                NTradeComboBox combo = new NTradeComboBox();
                form.Controls.Add(combo);
                form.Show();
                // ControlState becomes Pressed on mouse down and returns to Normal on mouse leave.
                UiHelper.Raise(combo, "OnMouseDown", UiHelper.Mouse(5, 5));
                Assert.Equal(ControlState.Pressed, combo.ControlState);
                UiHelper.Raise(combo, "OnMouseLeave", EventArgs.Empty);
                Assert.Equal(ControlState.Normal, combo.ControlState);

                XmlDocument doc = new XmlDocument();
                doc.LoadXml("<Files><File Text=\" 日线 \" /><File /></Files>");
                // GetItemText is private and returns through an out parameter, so args[1] receives
                // the result. That is the Text attribute trimmed of spaces, or "" when the
                // attribute is missing.
                MethodInfo getText = typeof(NTradeComboBox).GetMethod("GetItemText", BindingFlags.Instance | BindingFlags.NonPublic);
                object[] args = { doc.DocumentElement.ChildNodes[0], null };
                getText.Invoke(combo, args);
                Assert.Equal("日线", args[1]);
                args[0] = doc.DocumentElement.ChildNodes[1];
                getText.Invoke(combo, args);
                Assert.Equal("", args[1]);

                // An NTButton that was never added to a form still tracks hover: MouseOver on
                // enter and MouseRightDown on a right-button press.
                NTButton button = new NTButton();
                UiHelper.Raise(button, "OnMouseEnter", EventArgs.Empty);
                Assert.Equal(States.MouseOver, button.HoverState);
                UiHelper.Raise(button, "OnMouseDown", UiHelper.Mouse(1, 1, MouseButtons.Right));
                Assert.Equal(States.MouseRightDown, button.HoverState);
            }
        }
    }
}
