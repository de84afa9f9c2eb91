/*
 * Tests the OK and Cancel paths of ConfigDialog against quoConfig.xml in the config folder. Each
 * test deletes that file first, so any file found afterwards was written by the dialog. ShowDialog
 * blocks, so EditAndPress queues the edit and the button press on a WinForms timer. That timer
 * fires inside the dialog's own message loop.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalroVel.Engine.GoldTrade.View.NTControl.ConfigItemsControl;
using CalroVel.Engine.GoldTrade.View.NTDialog;
using CalroVel.UI;
using PublicLib;
using Xunit;

namespace GoldTradeQuoteUi.Tests
{
    public class ConfigDialogTests
    {
        private static readonly string ConfigFile = System.IO.Path.Combine(文件夹位置配置.配置文件夹, "quoConfig.xml");

        /// <summary>
        /// Opens the dialog at a page, unticks the page's first field, then presses one of its buttons.
        /// </summary>
        private static DialogResult EditAndPress(ConfigDialog dialog, string button)
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // The timer is stopped at once, so the edit and the press happen only once.
                timer.Stop();
                Panel right = UiHelper.Field<Panel>(dialog, "panRight");
                CheckedListBox fields = right.Controls.OfType<字段配置Control>().Single().Controls.OfType<CheckedListBox>().Single();
                // Unticking item 0 of the field list on the right panel is what later appears in
                // the saved XML as Hide="true".
                fields.SetItemChecked(0, false);
                UiHelper.Field<NTButton>(dialog, button).PerformClick();
            };
            timer.Start();
            // ShowDialog returns only after the timer's button press closes the dialog, and its
            // result is what the tests compare.
            return dialog.ShowDialog();
        }

        [Fact]
        public void OkSavesTheFieldsToQuoConfigAndRaisesTheUpdates()
        {
            File.Delete(ConfigFile);
            try
            {
                ConfigDialog dialog = new ConfigDialog(ConfigDialog.ConfigType.外汇行情定制);
                int exchange = 0, international = 0, ui = 0;
                dialog.UpdateExchangeEvent += () => exchange++;
                dialog.UpdateInternationalEvent += () => international++;
                dialog.UpdateUIEvent += () => ui++;
                // ntButton1 closes with OK. On the 外汇行情定制 page, the international and UI updates
                // each fire once, and the exchange update never fires.
                Assert.Equal(DialogResult.OK, EditAndPress(dialog, "ntButton1"));
                Assert.Equal(new[] { 0, 1, 1 }, new[] { exchange, international, ui });
                string xml = File.ReadAllText(ConfigFile);
                Assert.Contains("<ForexConfigs", xml);
                Assert.Contains("Hide=\"true\"", xml);
                Assert.Equal("外汇行情定制", UiHelper.Field<NTLabel>(dialog, "ntLabel1").Text);
            }
            finally
            {
                File.Delete(ConfigFile);
            }
        }

        [Fact]
        public void CancelSavesNothing()
        {
            File.Delete(ConfigFile);
            ConfigDialog dialog = new ConfigDialog(ConfigDialog.ConfigType.贵金属行情定制);
            int ui = 0;
            dialog.UpdateUIEvent += () => ui++;
            // ntButton2 closes with Cancel, so no file is written and no UI update fires.
            Assert.Equal(DialogResult.Cancel, EditAndPress(dialog, "ntButton2"));
            Assert.False(File.Exists(ConfigFile));
            Assert.Equal(0, ui);
            dialog.Dispose();
            Assert.True(dialog.IsDisposed);
        }
    }
}
