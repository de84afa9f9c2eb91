/*
 * Tests price alarms at two levels: Alarm.IsMet on hand-built quotes, then the FrmAlarm popup fed
 * by AlarmThread.Check. PopupWith clears the process-wide alarm list from Config before adding the
 * alarm under test, so each popup sees only that alarm. The popup tests wait on its labels and
 * timers through UiHelper.Pump. They reach private controls by name through UiHelper.Field and
 * call the protected OnActivated by reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CalroVel.Applicaton.GoldTrade;
using CalroVel.Domain.GoldTrade;
using CalroVel.Domain.GoldTrade.State;
using CalroVel.Engine.GoldTrade.Message.Thread;
using CalroVel.Engine.GoldTrade.View.NTForm;
using CalroVel.Engine.GoldTrade.View.NTForm.Alarm;
using CalroVel.UI;
using PublicLib;
using Xunit;

namespace GoldTradeQuoteUi.Tests
{
    public class AlarmTests
    {
        private static GoldMarket Quote(double last, double prevClose)
        {
            // The last price goes into both QuoInfo.dbSXJ and NowBase.LastPrice, and the previous
            // close goes into dbSJZSP, so the quote holds the same figures whichever of those
            // fields the check reads.
            return new GoldMarket { QuoInfo = new QuoInfo { InstCode = "Ag(T+D)", InstName = "白银T+D", dbSXJ = last, dbSJZSP = prevClose }, NowBase = new Q_NowBase { LastPrice = (float)last } };
        }

        /// <summary>
        /// Worked cases: 106 against a previous close of 100 is a 6 % rise, which is above 5, so
        /// YJ003 holds. 104 is only 4 %, so YJ003 fails and YJ004 holds. 94 is a 6 % fall, so YJ005
        /// holds and YJ006 does not. A last price of 100 against threshold 100 does not meet YJ001,
        /// so the break must be strictly above.
        /// </summary>
        [Theory]
        [InlineData(AlarmCondition.YJ001最新价上破, "100", 101, 100, true)]
        [InlineData(AlarmCondition.YJ001最新价上破, "100", 100, 90, false)]
        [InlineData(AlarmCondition.YJ002最新价下破, "100", 99, 100, true)]
        [InlineData(AlarmCondition.YJ003今日涨幅大于, "5", 106, 100, true)]
        [InlineData(AlarmCondition.YJ003今日涨幅大于, "5", 104, 100, false)]
        [InlineData(AlarmCondition.YJ004今日涨幅小于, "5", 104, 100, true)]
        [InlineData(AlarmCondition.YJ005今日跌幅大于, "5", 94, 100, true)]
        [InlineData(AlarmCondition.YJ006今日跌幅小于, "5", 94, 100, false)]
        public void EachConditionComparesTheLastPriceOrTheDaysChange(AlarmCondition condition, string num, double last, double prevClose, bool met)
        {
            Assert.Equal(met, new Alarm { Code = "Ag(T+D)", Condition = condition, Num = num }.IsMet(Quote(last, prevClose)));
        }

        /// <summary>
        /// The alarm check marks the alarm met by the quote, then the popup shows it.
        /// </summary>
        private static FrmAlarm PopupWith(Alarm alarm)
        {
            // The list is shared, so it is cleared under its SyncRoot before the alarm is added; a
            // null alarm leaves it empty for the fade-out test.
            HashedSet alarms = Config.GetInstance().getgoldAlarmList();
            lock (alarms.SyncRoot)
            {
                alarms.Clear();
                if (alarm != null)
                    alarms.Add(alarm);
            }
            FrmAlarm popup = new FrmAlarm();
            if (alarm != null)
                Assert.True(new AlarmThread(popup).Check(new Quotation[] { Quote(5800, 5700) }));
            popup.Show();
            return popup;
        }

        [Fact]
        public void TheMetAlarmShowsAndTheArrowSnoozesIt()
        {
            Alarm alarm = new Alarm { Id = 41, Code = "Ag(T+D)", Condition = AlarmCondition.YJ001最新价上破, Num = "5000", IsLocal = false, Delay = 2 };
            FrmAlarm popup = PopupWith(alarm);
            NTLabel name = UiHelper.Field<NTLabel>(popup, "lblName");
            // The name label is filled from the quote, so the test pumps until it reads 白银T+D
            // before checking the condition text.
            UiHelper.Pump(() => name.Text == "白银T+D", 5);
            Assert.Equal("最新价上破 5000", UiHelper.Field<NTLabel>(popup, "lblCondition").Text);
            // Shown in full, the popup waits for the user instead of fading out.
            System.Windows.Forms.Timer fade = UiHelper.Field<System.Windows.Forms.Timer>(popup, "fadeTimer");
            UiHelper.Pump(() => !fade.Enabled || !popup.Visible, 10);
            Assert.True(popup.Visible);
            // Clicking lblMore sets the alarm to Delay and hides the popup. It also stores a
            // DelayAlarm that carries Id 41 as OriginalAlarmId and the alarm's Delay of 2 as
            // DelayCount.
            UiHelper.Raise(UiHelper.Field<NTLabel>(popup, "lblMore"), "OnClick", EventArgs.Empty);
            Assert.Equal(AlarmCondition.Delay, alarm.State);
            Assert.False(popup.Visible);
            DelayAlarm saved = DelayAlarmService.GetInstance().Alarms.Last();
            Assert.Equal(new[] { 41, 2 }, new[] { saved.OriginalAlarmId, saved.DelayCount });
            popup.Dispose();
        }

        [Fact]
        public void ActivatingThePopupDismissesTheLocalAlarm()
        {
            // The local alarm file is read first and written back in finally, since dismissing the
            // alarm rewrites it.
            string file = File.Exists(LocalAlarmService.FilePath) ? File.ReadAllText(LocalAlarmService.FilePath) : null;
            try
            {
                Alarm alarm = new Alarm { Id = 42, Code = "Ag(T+D)", Condition = AlarmCondition.YJ001最新价上破, Num = "5000" };
                FrmAlarm popup = PopupWith(alarm);
                UiHelper.Pump(() => UiHelper.Field<NTLabel>(popup, "lblName").Text == "白银T+D", 5);
                // OnActivated is protected on Form, so it is invoked by reflection, as if the user
                // had focused the popup.
                typeof(Form).GetMethod("OnActivated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(popup, new object[] { EventArgs.Empty });
                Assert.Equal(AlarmCondition.Remove, alarm.State);
                Assert.Null(LocalAlarmService.GetInstance().FindOne(42));
                // Both the service lookup and the file on disk are checked, so the removal must
                // have been saved as well as dropped from memory.
                Assert.DoesNotContain("Id=\"42\"", File.ReadAllText(LocalAlarmService.FilePath));
                popup.Dispose();
            }
            finally
            {
                if (file != null)
                    File.WriteAllText(LocalAlarmService.FilePath, file);
            }
        }

        [Fact]
        public void APopupWithNothingPendingFadesOut()
        {
            FrmAlarm popup = PopupWith(null);
            // With no alarm pending, the popup hides itself once it has faded.
            UiHelper.Pump(() => !popup.Visible, 10);
            // Activated again with checking stopped: checking starts again each time.
            System.Windows.Forms.Timer check = UiHelper.Field<System.Windows.Forms.Timer>(popup, "checkTimer");
            check.Stop();
            // It is activated twice, so checking must be enabled after a restart from a stopped
            // timer and after a second activation while it runs.
            for (int i = 0; i < 2; i++)
                typeof(Form).GetMethod("OnActivated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(popup, new object[] { EventArgs.Empty });
            Assert.True(check.Enabled);
            popup.Dispose();
        }
    }
}
