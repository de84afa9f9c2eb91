/*
 * Runs the indicator engine's computeIndicatorNew on small synthetic bar series and checks each
 * built-in indicator against values worked out by hand, along with a runtime parameter override
 * and the failure for an unknown indicator. Parameters are put into the shared ProperUserDic for
 * the day cycle only while one computation runs. The chart test loads live bars through the
 * QuoteLink collection and checks which lines reach each pane.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CalroVel.Engine.GoldTrade.View.NTControl;
using iManager;
using PublicLib;
using PublicLib.Struct;
using Xunit;

namespace GoldTradeQuoteUi.Tests
{
    public class IndicatorTests
    {
        internal static readonly float[] Closes = { 10, 12, 11, 13, 15, 14 };

        /// <summary>
        /// Bars with high and low one above and below the close and volume 100, 200, ...
        /// </summary>
        private static cgDatas Bars(float[] closes)
        {
            // Volume grows by 100 per bar; the true range of each bar is 2.
            return new cgDatas { dayBases = closes.Select((c, i) => new q_dayBase { date = (uint)(20260101 + i), Open = c, Close = c, High = c + 1, Low = c - 1, Volume = 100 * (i + 1) }).ToArray() };
        }

        /// <summary>
        /// The indicator computed with saved parameters for the day cycle, as a settings panel stores them.
        /// </summary>
        private static Dictionary<string, float[]> Compute(string name, float[] args, float[] closes)
        {
            // The entry replaces any stored parameters and is removed in finally, so other tests
            // see the defaults.
            indicatorManager.ProperUserDic[name] = new userIndicatorContent { name = name, args = new Dictionary<CycleType, float[]> { { CycleType.Day, args } } };
            try
            {
                return Compute(name, CycleType.Day, closes);
            }
            finally
            {
                indicatorManager.ProperUserDic.Remove(name);
            }
        }

        /// <summary>
        /// The indicator's lines by name, computed with the parameters saved for the cycle.
        /// </summary>
        internal static Dictionary<string, float[]> Compute(string name, CycleType cycle, float[] closes)
        {
            outputLines lines;
            bool all = false;
            Assert.Equal(F_RESULT.RESULT_SUCCESS, indicatorManager.Instance.computeIndicatorNew(name, Bars(closes), new irConfig(), out lines, ref all, new Q_Index { code = "T" }, 0, closes.Length, cycle));
            // Line names and value lists are matched by position.
            return lines.outVarNameList.Select((n, i) => new { n, i }).ToDictionary(x => x.n, x => lines.vList[x.i].ToArray());
        }

        [Fact]
        public void BuiltInIndicatorsGiveTheKnownValues()
        {
            // MA1 with period 3: (10 + 12 + 11) / 3 = 11 at bar 2, and (13 + 15 + 14) / 3 = 14 at
            // bar 5.
            Assert.Equal(new[] { 11f, 14f }, new[] { Compute("MA", new float[] { 3, 5, 10, 20 }, Closes)["MA1"][2], Compute("MA", new float[] { 3, 5, 10, 20 }, Closes)["MA1"][5] });
            // Bar 1 has only two closes, too few for a 3-bar average.
            Assert.True(float.IsNaN(Compute("MA", new float[] { 3, 5, 10, 20 }, Closes)["MA1"][1]));
            // MAVOL1 with period 2 at bar 1: (100 + 200) / 2 = 150.
            Assert.Equal(150f, Compute("VOL", new float[] { 2, 3 }, Closes)["MAVOL1"][1]);
            // The middle band at bar 2 is 11; the population deviation of 10, 12, 11 is √(2/3),
            // and the upper band adds 2 deviations.
            Assert.Equal(11 + 2 * Math.Sqrt(2.0 / 3), Compute("BOLL", new float[] { 3, 2 }, Closes)["UPPER"][2], 4);
            Assert.Equal(100.0 / 12, Compute("BIAS", new float[] { 3, 6, 12 }, Closes)["BIAS1"][3], 4);
            // The typical price equals the close because high and low sit symmetrically around it;
            // closes 12, 11, 13 average 12 with a mean deviation of 2/3, so (13 − 12) / (0.015 ×
            // 2/3) = 100.
            Assert.Equal(100.0, Compute("CCI", new float[] { 3 }, Closes)["CCI"][3], 3);
            Dictionary<string, float[]> dma = Compute("DMA", new float[] { 2, 3, 2 }, Closes);
            // DIF = MA2 − MA3, which is 11.5 − 11 = 0.5 at bar 2 and 12 − 12 = 0 at bar 3; DIFMA
            // over 2 bars is (0.5 + 0) / 2 = 0.25.
            Assert.Equal(new[] { 0.5f, 0f, 0.25f }, new[] { dma["DIF"][2], dma["DIF"][3], dma["DIFMA"][3] });
            Dictionary<string, float[]> dmi = Compute("DMI", new float[] { 2, 2 }, new float[] { 10, 11, 12, 13, 14, 15 });
            // On steadily rising closes each bar gains 1 in high and has a true range of 2, so PDI
            // = 50, MDI = 0 and ADX = 100.
            Assert.Equal(new[] { 50f, 0f, 100f }, new[] { dmi["PDI"][4], dmi["MDI"][4], dmi["ADX"][4] });
            Dictionary<string, float[]> obv = Compute("OBV", new float[] { 2 }, Closes);
            // OBV adds the volume on up closes and subtracts it on down closes: 0, 200, −100, 300,
            // 800, 200; MAOBV over 2 at bar 5 is (800 + 200) / 2 = 500.
            Assert.Equal(new[] { 0f, 200f, -100f, 300f, 800f, 200f, 500f }, obv["OBV"].Concat(new[] { obv["MAOBV"][5] }));
            // Over bars 0–2 the highest high is 13 and the lowest low is 9, so WR = (13 − 11) /
            // (13 − 9) × 100 = 50.
            Assert.Equal(50f, Compute("WR", new float[] { 3, 6 }, Closes)["WR1"][2]);
        }

        [Fact]
        public void ARuntimeParameterChangesTheOutputAndAnUnknownIndicatorFails()
        {
            outputLines lines;
            bool all = false;
            // The runtime override sets MA's first period to 2, so bar 1 already has (10 + 12) / 2
            // = 11.
            indicatorManager.changeRuntimeIndicatorParam("MA", 0, 2);
            try
            {
                indicatorManager.Instance.computeIndicatorNew("MA", Bars(Closes), new irConfig(), out lines, ref all, null, 0, 6, CycleType.Week);
                Assert.Equal(11f, lines.vList[0][1]);
            }
            finally
            {
                // NaN clears the override; the finally block makes sure later tests see the stored
                // periods.
                indicatorManager.changeRuntimeIndicatorParam("MA", 0, float.NaN);
            }
            indicatorManager.Instance.computeIndicatorNew("MA", Bars(Closes), new irConfig(), out lines, ref all, null, 0, 6, CycleType.Week);
            Assert.True(float.IsNaN(lines.vList[0][1]));
            // An indicator the manager does not know returns a failure code instead of throwing.
            Assert.Equal(F_RESULT.RESULT_NO_SUCH_INDICATOR, indicatorManager.Instance.computeIndicatorNew("MACD", Bars(Closes), new irConfig(), out lines, ref all, null, 0, 6, CycleType.Week));
        }
    }

    /// <summary>
    /// The QuoteLink collection keeps these tests from running in parallel with the other tests
    /// that use the quote connection.
    /// </summary>
    [Collection("QuoteLink")]
    public class ChartIndicatorTests
    {
        [Fact]
        public void TheChartPanesReceiveMaVolumeAndTheToolbarIndicator()
        {
            using (Form form = new Form { ClientSize = new Size(800, 600) })
            {
                GraphicControl chart = new GraphicControl { Dock = DockStyle.Fill };
                form.Controls.Add(chart);
                form.Show();
                // The toolbar indicator is chosen before Load, so the third pane receives CCI when
                // the bars arrive.
                chart.SetIndic("CCI");
                chart.Load("Ag(T+D)", CycleType.日线);
                Assert.Equal(new[] { "MA1", "MA2", "MA3", "MA4" }, chart.ChartView._mapping[0].outputFunction.outVarNameList);
                Assert.Equal(new[] { "MAVOL1", "MAVOL2" }, chart.ChartView._mapping[1].outputFunction.outVarNameList);
                outputLines cci = chart.ChartView._mapping[2].outputFunction;
                Assert.Equal(new[] { "CCI" }, cci.outVarNameList);
                // The CCI line has one value per loaded bar.
                Assert.Equal(chart._ListQDays.Count, cci.vList[0].Count);
                Assert.False(float.IsNaN(cci.vList[0].Last()));
                Assert.Equal(60f, chart.ChartView._mapping[0].K_CL_R);
            }
        }
    }
}
