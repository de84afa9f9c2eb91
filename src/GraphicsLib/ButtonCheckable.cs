/*
 * Adds a toggled Checked flag on top of ButtonBase. Releasing the mouse over the control flips the
 * flag, and every real change raises CheckStateChanged. SetCheckedStateWithoutFireEvent sets the
 * flag without raising it. Hovering takes focus, so the base mouse-down handler, which needs
 * focus, shows the pushed look.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GraphicsLib
{
    [DefaultEvent("CheckStateChanged")]
    public class ButtonCheckable : ButtonBase
    {
        private bool checkedState;

        /// <summary>
        /// Backing delegate for the custom add and remove accessors of CheckStateChanged.
        /// </summary>
        private EventHandler checkedStateChanged;

        public bool Checked
        {
            get 
            {
                return this.checkedState;
            }
            set
            {
                // Setting the value it already has raises nothing; both branches raise the same
                // event.
                if (this.checkedState != value)
                {
                    this.checkedState = value;
                    if (this.checkedState)
                    {
                        this.OnCheckStateChanged();
                    }
                    else
                    {
                        this.OnCheckStateChanged();
                    }
                }
            }
        }

        public ButtonCheckable()
        {
        }

        public ButtonCheckable(string text)
            : base(text)
        {
        }

        public ButtonCheckable(string text, BorderStyle borderStyle)
            : base(text, borderStyle)
        {
        }

        public void SetCheckedStateWithoutFireEvent(bool value)
        {
            // No equality check and no event; Invalidate queues a repaint but does not force one
            // as the ButtonState setter does.
            this.checkedState = value;
            base.Invalidate();
        }

        protected virtual void OnCheckStateChanged()
        {
            if (this.checkedStateChanged != null)
            {
                this.checkedStateChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler CheckStateChanged
        {
            add
            {
                this.checkedStateChanged = (EventHandler)Delegate.Combine(this.checkedStateChanged, value);
            }
            remove
            {
                this.checkedStateChanged = (EventHandler)Delegate.Remove(this.checkedStateChanged, value);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Runs after the base has set the hover look; a release outside the control leaves
            // Checked unchanged.
            if (base.ClientRectangle.Contains(e.Location))
            {
                this.Checked = !this.Checked;
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            // Taking focus here lets a later mouse down show the pushed look.
            if (!this.Focused)
            {
                this.Focus();
            }
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
        }
    }
}
