/*
 * Holds the colour-scheme value Frame, a mutable static offset into the frame palette that starts
 * at 0, nested as Config.Data.QuoteColor.
 */
namespace PublicLib
{
    public partial struct OtherCompositePublicElement
    {
        /// <summary>
        /// 配色方案：Frame 是外框调色板的起始偏移
        /// </summary>
        public static class Config
        {
            public static class Data
            {
                public static class QuoteColor
                {
                    public static int Frame = 0;
                }
            }
        }
    }
}
