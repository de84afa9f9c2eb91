/*
 * Hosts each indicator settings panel in a shown form, changes its number boxes through reflected
 * fields, presses its buttons by raising OnClick, and checks the panel's refresh event, the stored
 * parameters (read back through IndicatorParams, a reopened panel or a computed line) and the
 * default button. Saved parameters live in the shared indicatorManager.ProperUserDic, which
 * saveProperUserDic writes out, so each test removes its names in a finally block through Forget.
 * Panels that warn or ask for confirmation open a modal message box, and Answer must be armed
 * before the click that opens it, because the click does not return until the box closes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CalroVel.Engine.GoldTrade.View.NTControl.IndicatorConfig;
using CalroVel.UI;
using iManager;
using PublicLib.Struct;
using Xunit;

namespace GoldTradeQuoteUi.Tests
{
    /// <summary>
    /// Each settings panel hosted in a form as a host settings dialog does, on the week cycle.
    /// </summary>
    public class IndicatorPanelTests
    {
        /// <summary>
        /// The default caption names the week cycle; the WR test relies on the panel reading its
        /// cycle from the caption of its hosting form.
        /// </summary>
        private static T Host<T>(T panel, string caption = "配码设置(周线)") where T : Control
        {
            Form form = new Form { Text = caption, ClientSize = new Size(360, 260) };
            form.Controls.Add(panel);
            form.Show();
            return panel;
        }

        private static void Click(object owner, string button)
        {
            // Raising OnClick runs the button's click handlers the same way a user click would.
            UiHelper.Raise(UiHelper.Field<Control>(owner, button), "OnClick", EventArgs.Empty);
        }

        private static decimal Number(object owner, string field)
        {
            return UiHelper.Field<NumericUpDown>(owner, field).Value;
        }

        private static void SetNumber(object owner, string field, decimal value)
        {
            UiHelper.Field<NumericUpDown>(owner, field).Value = value;
        }

        /// <summary>
        /// Answers the next modal message box with the button of the given result.
        /// </summary>
        private static void Answer(DialogResult result)
        {
            // The timer is started before the blocking click; the modal box runs its own message
            // loop, so the timer still ticks every 200 ms while the box is open.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                // The most recently opened modal form is taken as the message box; until one
                // appears, each tick returns and polling continues.
                Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (box == null)
                    return;
                // The timer stops once a box is found, so it answers only one box.
                timer.Stop();
                // A button matches either by its DialogResult or by a caption equal to the
                // result's name, such as "Yes"; if none matches, the box is simply closed.
                Button button = AllControls(box).OfType<Button>().FirstOrDefault(b => b.DialogResult == result || b.Text == result.ToString());
                if (button != null)
                    button.PerformClick();
                else
                    box.Close();
            };
            timer.Start();
        }

        private static Control[] AllControls(Control parent)
        {
            // Flattens the control tree depth-first, because the box's buttons may sit inside
            // nested containers.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c))).ToArray();
        }

        /// <summary>
        /// Removes the names from the shared dictionary and then saves it, so later tests and later
        /// runs start from the defaults again.
        /// </summary>
        private static void Forget(params string[] names)
        {
            foreach (string name in names)
                indicatorManager.ProperUserDic.Remove(name);
            indicatorManager.Instance.saveProperUserDic();
        }

        [Fact]
        public void BiasSavesTheWeekPeriodsAndTheDefaultButtonRestoresThem()
        {
            try
            {
                BIAS bias = Host(new BIAS("BIAS", CycleType.Week));
                int refreshed = 0;
                bias.RefreshIndicatorConfig += () => refreshed++;
                // The week default for the first period is 6.
                Assert.Equal(6m, Number(bias, "nTNumericUpDown_BIAS_PLine1"));
                SetNumber(bias, "nTNumericUpDown_BIAS_PLine1", 8);
                Click(bias, "nTButton_BIAS_OKCommonConfig");
                // The refresh event fires once per accepted save.
                Assert.Equal(1, refreshed);
                // Index 0 of the stored week parameters is the first period on the panel.
                Assert.Equal(8f, IndicatorParams.Get("BIAS", CycleType.Week)[0]);
                // The third period on the panel is BIAS3's period in the computation.
                SetNumber(bias, "nTNumericUpDown_BIAS_PLine7", 3);
                Click(bias, "nTButton_BIAS_OKCommonConfig");
                // With period 3, the 3-bar average at bar 3 is (12 + 11 + 13) / 3 = 12, so BIAS3 =
                // (13 − 12) / 12 × 100 = 100 / 12.
                Assert.Equal(100.0 / 12, IndicatorTests.Compute("BIAS", CycleType.Week, IndicatorTests.Closes)["BIAS3"][3], 4);
                BIAS reopened = Host(new BIAS("BIAS", CycleType.Week));
                Assert.Equal(8m, Number(reopened, "nTNumericUpDown_BIAS_PLine1"));
                // The default button puts the default 6 back into the box.
                Click(reopened, "nTButton_BIAS_DefaultCommonConfig");
                Assert.Equal(6m, Number(reopened, "nTNumericUpDown_BIAS_PLine1"));
            }
            finally
            {
                Forget("BIAS");
            }
        }

        [Fact]
        public void BollSavesOnlyWhenTheChangeIsConfirmed()
        {
            try
            {
                BOLL boll = Host(new BOLL("BOLL", CycleType.Daily));
                string refreshed = null;
                boll.RefreshIndicatorConfig += name => refreshed = name;
                Assert.Equal(20m, Number(boll, "numBollN"));
                SetNumber(boll, "numBollN", 25);
                // The No answer is armed before the save click, because the confirmation box
                // blocks the click until it is answered.
                Answer(DialogResult.No);
                Click(boll, "BtnSave");
                Assert.Null(refreshed);
                // After a No, the stored first parameter keeps its default of 20.
                Assert.Equal(20f, IndicatorParams.Get("BOLL", null)[0]);
                Answer(DialogResult.Yes);
                Click(boll, "BtnSave");
                Assert.Equal("BOLL", refreshed);
                // A fresh panel loads the saved 25, which shows the Yes answer stored it.
                Assert.Equal(25m, Number(Host(new BOLL("BOLL", CycleType.Daily)), "numBollN"));
                // Back to the first value in the same panel: a change against the saved 25.
                SetNumber(boll, "numBollN", 20);
                Answer(DialogResult.Yes);
                Click(boll, "BtnSave");
                Assert.Equal(20f, IndicatorParams.Get("BOLL", null)[0]);
            }
            finally
            {
                Forget("BOLL");
            }
        }

        [Fact]
        public void CciRefusesAPeriodBelowTwoAndSavesAValidOne()
        {
            try
            {
                CciIndicatorConfigControl cci = Host(new CciIndicatorConfigControl("CCI", CycleType.Week));
                int refreshed = 0;
                cci.RefreshIndicatorConfig += () => refreshed++;
                Assert.Equal(14m, Number(cci, "periodNumericUpDown"));
                // A period of 1 is below the minimum of 2, so the save is refused and no refresh
                // event fires.
                SetNumber(cci, "periodNumericUpDown", 1);
                Click(cci, "okButton");
                Assert.Equal(0, refreshed);
                SetNumber(cci, "periodNumericUpDown", 30);
                Click(cci, "okButton");
                Assert.Equal(1, refreshed);
                CciIndicatorConfigControl reopened = Host(new CciIndicatorConfigControl("CCI", CycleType.Week));
                Assert.Equal(30m, Number(reopened, "periodNumericUpDown"));
                Click(reopened, "defaultButton");
                Assert.Equal(14m, Number(reopened, "periodNumericUpDown"));
            }
            finally
            {
                Forget("CCI");
            }
        }

        [Fact]
        public void DmaSavesItsThreeParametersForTheCycle()
        {
            try
            {
                DMA dma = Host(new DMA("DMA", CycleType.Week));
                CycleType? refreshed = null;
                // This panel's event passes the indicator name and the cycle.
                dma.RefreshIndicatorConfig += (name, cycle) => refreshed = cycle;
                Assert.Equal(new[] { 10m, 50m, 10m }, new[] { Number(dma, "d1CNum"), Number(dma, "d2CNum"), Number(dma, "glaCNum") });
                SetNumber(dma, "d1CNum", 12);
                Click(dma, "ntButton1");
                Assert.Equal(CycleType.Week, refreshed);
                Assert.Equal(12m, Number(Host(new DMA("DMA", CycleType.Week)), "d1CNum"));
                // Parameters are stored per cycle, so the month cycle keeps its default of 10.
                Assert.Equal(10m, Number(Host(new DMA("DMA", CycleType.Month)), "d1CNum"));
            }
            finally
            {
                Forget("DMA");
            }
        }

        [Fact]
        public void DmiRefusesCrossedLevelsAndSavesValidOnes()
        {
            try
            {
                DMI dmi = Host(new DMI("DMI", CycleType.Week));
                string refreshed = null;
                dmi.RefreshIndicatorConfig += (cycle, name) => refreshed = name + cycle;
                Assert.Equal(new[] { 20m, 80m }, new[] { Number(dmi, "numUpDown1"), Number(dmi, "numUpDown2") });
                // Setting the lower level above the upper one crosses the two levels.
                SetNumber(dmi, "numUpDown1", 80);
                SetNumber(dmi, "numUpDown2", 20);
                // The OK answer dismisses the warning that the crossed levels raise.
                Answer(DialogResult.OK);
                Click(dmi, "okbutton");
                Assert.Null(refreshed);
                SetNumber(dmi, "numUpDown1", 30);
                SetNumber(dmi, "numUpDown2", 70);
                Click(dmi, "okbutton");
                // This event passes the cycle first and the name second.
                Assert.Equal("DMI" + CycleType.Week, refreshed);
                DMI reopened = Host(new DMI("DMI", CycleType.Week));
                Assert.Equal(new[] { 30m, 70m }, new[] { Number(reopened, "numUpDown1"), Number(reopened, "numUpDown2") });
            }
            finally
            {
                // The DMI parameters are stored under "DMI_PARA", not under the indicator name.
                Forget("DMI_PARA");
            }
        }

        [Fact]
        public void MovingAverageRefusesPeriodsOutOfOrderAndSavesOrderedOnes()
        {
            try
            {
                MovingAverageConfig ma = Host(new MovingAverageConfig("MA", CycleType.Week));
                int refreshed = 0;
                ma.RefreshIndicatorConfig += () => refreshed++;
                Assert.Equal(60m, Number(ma, "numFastShort"));
                // A fast-short period of 10 breaks the required ordering of the periods.
                SetNumber(ma, "numFastShort", 10);
                // The armed Yes answer waits through the eight-rules save, which shows no box, and
                // answers the warning raised by the later MA save.
                Answer(DialogResult.Yes);
                // The eight-rules formula takes the same ordering check: its defaults save unwarned.
                MovingAverageConfig eightRules = Host(new MovingAverageConfig("均线八法", CycleType.Week));
                eightRules.RefreshIndicatorConfig += () => refreshed++;
                Click(eightRules, "btnSave");
                // The eight-rules defaults pass the same ordering check, so their save goes
                // through and raises the refresh event.
                Assert.Equal(1, refreshed);
                Click(ma, "btnSave");
                // The count stays at 1: the out-of-order MA periods were refused even after the
                // warning was answered.
                Assert.Equal(1, refreshed);
                SetNumber(ma, "numFastShort", 50);
                Click(ma, "btnSave");
                Assert.Equal(2, refreshed);
                Assert.Equal(50m, Number(Host(new MovingAverageConfig("MA", CycleType.Week)), "numFastShort"));
            }
            finally
            {
                Forget("MA", "均线八法", "均线八法_SIGNAL");
            }
        }

        [Fact]
        public void ObvRefusesEqualLineColoursAndSavesItsCoefficient()
        {
            try
            {
                OBV obv = Host(new OBV("OBV", CycleType.Week));
                int refreshed = 0;
                obv.RefreshIndicatorConfig += () => refreshed++;
                Assert.Equal(1m, Number(obv, "nudCoeffic"));
                SetNumber(obv, "nudCoeffic", 5);
                UiHelper.Field<NTColorComboBox>(obv, "ccbColorL").SelectedColor = Color.Red;
                // The colour just chosen matches another line's colour, so the save is refused.
                Click(obv, "btnOk");
                Assert.Equal(0, refreshed);
                UiHelper.Field<NTColorComboBox>(obv, "ccbColorL").SelectedColor = Color.Lime;
                Click(obv, "btnOk");
                Assert.Equal(1, refreshed);
                Assert.Equal(5m, Number(Host(new OBV("OBV", CycleType.Week)), "nudCoeffic"));
                // The coefficient scales the OBV line: 5 against 1 before the save.
                Assert.Equal(new[] { 0f, 1000f, -500f }, IndicatorTests.Compute("OBV", CycleType.Week, IndicatorTests.Closes)["OBV"].Take(3));
            }
            finally
            {
                Forget("OBV");
            }
        }

        [Fact]
        public void WrSavesUnderTheCycleOfTheDialogCaptionAndRefusesAZeroLevel()
        {
            try
            {
                IndicatorConfigControl2 wr = Host(new IndicatorConfigControl2("WR", CycleType.Week));
                int refreshed = 0;
                wr.RefreshIndicatorConfig += () => refreshed++;
                Assert.Equal(new[] { 10m, 6m }, new[] { Number(wr, "ntnumInd1"), Number(wr, "ntnumSLevel") });
                // A level of 0 is refused.
                SetNumber(wr, "ntnumSLevel", 0);
                Click(wr, "ntbtnInd1Save");
                Assert.Equal(0, refreshed);
                SetNumber(wr, "ntnumInd1", 20);
                SetNumber(wr, "ntnumSLevel", 8);
                Click(wr, "ntbtnInd1Save");
                Assert.Equal(1, refreshed);
                IndicatorConfigControl2 reopened = Host(new IndicatorConfigControl2("WR", CycleType.Week));
                Assert.Equal(new[] { 20m, 8m }, new[] { Number(reopened, "ntnumInd1"), Number(reopened, "ntnumSLevel") });
                // The default button restores the period to 14.
                Click(reopened, "ntbtnDefault");
                Assert.Equal(14m, Number(reopened, "ntnumInd1"));
            }
            finally
            {
                Forget("WR");
            }
        }
    }
}
