namespace CalroVel.WinFormQuote
{
    public class QuoteChildPanel : System.Windows.Forms.ContainerControl
    {
        public QuoteChildPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Empty hooks, so a subclass overrides only the ones it needs.
        /// </summary>
        public virtual void ParentInitCompleted()
        {
        }

        public virtual void RequestData()
        {
        }

        public virtual void CancelRequst()
        {
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // QuoteChildPanel2
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Name = "QuoteChildPanel2";
            this.Size = new System.Drawing.Size(900, 458);
            this.ResumeLayout(false);

        }
    }
}
