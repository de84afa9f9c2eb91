/*
 * Gives the NTLabel base a selectable visual style, kept in a plain field behind a get/set
 * property and chosen from a nested enum of named presets.
 */
namespace CalroVel.UI
{
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public class NTButtonImage : NTLabel
    {
        /// <summary>
        /// Starts as Styles.None, because an enum field defaults to zero until Style is assigned.
        /// </summary>
        private Styles style;

        public NTButtonImage()
        {
        }

        public Styles Style
        {
            get
            {
                return this.style;
            }
            // Stores the value as given, so an integer cast to Styles outside 0–18 is kept
            // unchanged.
            set
            {
                this.style = value;
            }
        }

        public enum Styles
        {
            /// <summary>
            /// None being zero makes it the value of a fresh control.
            /// </summary>
            None = 0,
            LockScreenLoginStyle = 1,
            LockScreenLogoutStyle = 2,
            DataManagerStyleChooseLeft = 3,
            DataManagerStyleLeft = 4,
            DataManageStyleChooseRight = 5,
            DataManagerStyleRight = 6,
            SystemConfigStyleUp = 7,
            SystemConfigStyleDown = 8,
            SoftkeyBoard = 9,
            TransferRefresh = 10,
            PageControl1Left = 11,
            PageControl1Right = 12,
            PageControl2Left = 13,
            PageControl2Right = 14,
            LoginSendInfo = 15,
            LoginButton = 16,
            LoginRefresh = 17,
            LoginSoftKeyboard = 18
        }
    }
}
