using System.Reflection;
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
