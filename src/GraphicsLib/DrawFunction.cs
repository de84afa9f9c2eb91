/*
 * Measures text with GDI+ and copies pixel blocks between two Graphics surfaces with GDI BitBlt,
 * so an off-screen buffer can be pushed onto a visible surface. Each copy takes both device
 * contexts, copies the pixels with SRCCOPY, and then releases both handles.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace GraphicsLib
{
    
    public static class DrawFunction
    {
   
        /// <summary>
        /// 获取文本宽度 传递字符串 字体
        /// </summary>
        /// <param name="text"></param>
        /// <param name="inFont"></param>
        /// <param name="outSizeF"></param>
        /// <returns></returns>
        public static int getTextSizeF(Graphics g,string text, Font inFont, out SizeF outSizeF)
        {
 
            SizeF sizef;
            //计算此字符串的长度
             
            sizef = g.MeasureString(text, inFont);

            outSizeF = sizef;
            // MeasureString returns a float size. The int result truncates the width toward zero,
            // so 57.8 becomes 57, while the exact size still goes out through outSizeF.
            return (int)sizef.Width;
        }

        #region util 下面是GDI绘图的基本方法封装

        /// <summary>
        /// 传入原始 Graphics 对象和 目标 对象  实现图片 缓存加载
        /// </summary>
        /// <param name="g_src"></param>
        /// <param name="g_target"></param>
        /// <param name="rectSrc"></param>
        /// <param name="targetX"></param>
        /// <param name="targetY"></param>
        public  static void RenderBufferedGraphics(Graphics g_src, Graphics g_target, Rectangle rectSrc, int targetX, int targetY)
        {
            // While a handle from GetHdc is held, its Graphics object cannot be drawn on, so both
            // handles are released right after the copy.
            IntPtr ipSrc = g_src.GetHdc();
            IntPtr ipTarget = g_target.GetHdc();

            // Copies a block the size of rectSrc from the source origin (0,0) to (targetX,
            // targetY); rectSrc.X and rectSrc.Y play no part here. HandleRef keeps each Graphics
            // reachable during the native call.
            DrawFunction.BitBlt(new HandleRef(g_target, ipTarget), targetX, targetY, rectSrc.Width, rectSrc.Height,
                new HandleRef(g_src, ipSrc), 0, 0, PublicLib.GDI.RasterOperationCode.SRCCOPY);

            g_src.ReleaseHdc(ipSrc);
            g_target.ReleaseHdc(ipTarget);
        }

        /// <summary>
        /// 同上一 函数  只是从源区域 rectSrc 的位置复制到目标的原点
        /// </summary>
        /// <param name="g_src"></param>
        /// <param name="g_target"></param>
        /// <param name="rectSrc"></param>
        public static void RenderBufferedGraphics(Graphics g_src, Graphics g_target, Rectangle rectSrc)
        {
            IntPtr ipSrc = g_src.GetHdc();
            IntPtr ipTarget = g_target.GetHdc();

            
            // This is the reverse of the other overload: the block starts at rectSrc.X, rectSrc.Y
            // in the source and lands at the target origin. For example, rectSrc (10,20,100,50)
            // fills target pixels 0..99 by 0..49.
            DrawFunction.BitBlt(new HandleRef(g_target, ipTarget),0, 0, rectSrc.Width, rectSrc.Height,
                new HandleRef(g_src, ipSrc), rectSrc.X, rectSrc.Y, PublicLib.GDI.RasterOperationCode.SRCCOPY);

            g_src.ReleaseHdc(ipSrc);
            g_target.ReleaseHdc(ipTarget);
        }


        #region 调用底层gdi 画线方法


        [DllImport("gdi32.dll")]
        private static extern int BitBlt(HandleRef hDC, 
                                            int x, int y, 
                                            int nWidth, int nHeight, 
                                            HandleRef hSrcDC, 
                                            int xSrc, int ySrc, 
                                            PublicLib.GDI.RasterOperationCode dwRop);

        #endregion

        #endregion
    }
}
