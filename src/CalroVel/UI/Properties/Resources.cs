using System.Drawing;

namespace CalroVel.UI.Properties
{
    /// <summary>
    /// Images of the tree view; the art is missing, so each is a blank placeholder.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Every call makes a new 21x21 bitmap. Nothing is cached, so each read is a separate
        /// object that the caller owns and disposes.
        /// </summary>
        private static Bitmap Blank()
        {
            return new Bitmap(21, 21);
        }

        internal static Bitmap branch_open { get { return Blank(); } }
        internal static Bitmap branch_close { get { return Blank(); } }
        internal static Bitmap branch_open2 { get { return Blank(); } }
        internal static Bitmap branch_close2 { get { return Blank(); } }
        internal static Bitmap pic_xz { get { return Blank(); } }
        internal static Bitmap pic_wxz { get { return Blank(); } }
        internal static Bitmap RootClose { get { return Blank(); } }
        internal static Bitmap RootOpen { get { return Blank(); } }
        internal static Bitmap ClosedParentNode { get { return Blank(); } }
        internal static Bitmap ExpandedParentNode { get { return Blank(); } }
        internal static Bitmap Leaf { get { return Blank(); } }
        internal static Bitmap NodeClose { get { return Blank(); } }
    }
}
