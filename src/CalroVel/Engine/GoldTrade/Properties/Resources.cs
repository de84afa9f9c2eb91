using System.Drawing;

namespace CalroVel.Engine.GoldTrade.Properties
{
    /// <summary>
    /// Images of the alarm popup; the art is missing, so each is a blank placeholder.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap btnmore { get { return new Bitmap(249, 36); } }
        internal static Bitmap btnmore_hover { get { return new Bitmap(249, 36); } }
    }
}
