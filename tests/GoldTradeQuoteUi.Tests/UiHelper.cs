using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

// WinForms and libgdiplus under Mono are not safe across threads: one test class at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace GoldTradeQuoteUi.Tests
{
    /// <summary>
    /// Drives a control as the mouse and message loop would: a private child by field name, a
    /// protected On* method with its event args, and pending messages.
    /// </summary>
    static class UiHelper
    {
        /// <summary>
        /// Runs the message loop until the condition holds, failing after the given seconds.
        /// </summary>
        public static void Pump(Func<bool> until, int seconds = 15)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!until() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Xunit.Assert.True(until(), "condition not reached");
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static void Raise(Control control, string onMethod, object args)
        {
            typeof(Control).GetMethod(onMethod, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new[] { args });
        }

        public static MouseEventArgs Mouse(int x, int y, MouseButtons button = MouseButtons.Left)
        {
            return new MouseEventArgs(button, 1, x, y, 0);
        }
    }
}
