/*
 * Draws a 16x16 icon in place of the base text and keeps a bitmap made from the Icon, built on
 * first draw and thrown away when the Icon changes. BackgroundImage is turned off.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GraphicsLib
{
    public class IconButton : ButtonCheckable
    {
        private Icon icon;

        /// <summary>
        /// Built lazily from icon at draw time; null until then or after the Icon is replaced.
        /// </summary>
        private Bitmap Bitmap;

        public override Image BackgroundImage
        {
            // The getter always returns null and the setter discards the value.
            get { return null; }
            set { }
        }

        public Icon Icon
        {
            get { return this.icon; }
            set
            {
                this.icon = value;
                if (this.Bitmap != null)
                {
                    // Dropping the cache makes the next draw convert the new icon.
                    this.Bitmap.Dispose();
                    this.Bitmap = null;
                }
            }
        }

        public IconButton()
        {
        }

        protected override void Dispose(bool disposing)
        {
            // The cached bitmap is disposed whatever the disposing flag says.
            if (this.Bitmap != null)
            {
                this.Bitmap.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void DrawButtonTextOrImage(Graphics g)
        {
            int offsetX;
            int offsetY;
            ButtonState state = this.ButtonState;
            // Shifts the icon 3 px right only when disabled and DisplayAsDisabled is true.
            if (this.Enabled || !base.DisplayAsDisabled)
            {
                offsetX = 0;
            }
            else
            {
                offsetX = 3;
            }
            // Any state with the Checked flag, or exactly Pushed, drops the icon 3 px. For
            // example, an enabled Normal button draws it at (7,7) and a pushed one at (7,10).
            if ((state & ButtonState.Checked) == ButtonState.Checked || state == ButtonState.Pushed)
            {
                offsetY = 3;
            }
            else
            {
                offsetY = 0;
            }
            if (this.icon != null)
            {
                if (this.Bitmap == null)
                {
                    this.Bitmap = this.icon.ToBitmap();
                }
                // Text is never drawn, since this override does not call the base.
                g.DrawImage(this.Bitmap, new Rectangle(7 + offsetX, 7 + offsetY, 16, 16));
            }
        }
    }
}
