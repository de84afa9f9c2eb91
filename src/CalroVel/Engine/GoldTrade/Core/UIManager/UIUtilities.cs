/*
 * Holds a shared event delegate, an interface for controls that report changes to their active
 * child, and a helper that walks up the parent chain.
 */
using System;
using System.Windows.Forms;

namespace CalroVel.Engine.GoldTrade.Core.UIManager
{
    public delegate void CommEventHandler(object sender, EventArgs e);

    /// <summary>
    /// 活动子控件改变时通知的控件
    /// </summary>
    public interface ActiveChangedEventHandler
    {
        event CommEventHandler ActiveChanged;
    }

    public static class UIUtilities
    {
        /// <summary>
        /// 最近的 T 类型上级控件，没有时为 null
        /// </summary>
        public static T FindAncestor<T>(Control control) where T : Control
        {
            // The search starts at the parent, so the control itself is never returned even if it
            // is a T; a null control gives null.
            for (Control c = control == null ? null : control.Parent; c != null; c = c.Parent)
                if (c is T)
                    return (T)c;
            return null;
        }
    }
}
