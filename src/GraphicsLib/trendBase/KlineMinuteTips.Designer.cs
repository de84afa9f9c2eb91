namespace GraphicsLib.trendBase
{
    using PublicLib;
    using PublicLib.Struct;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class KlineMinuteTips : UserControl
    {
        private static SolidBrush _backBrush = null;
        private static SolidBrush _downBrush = null;
        private static Font _f1Font = new Font("宋体", 8f);
        private static SolidBrush _upBrush = null;
        private static SolidBrush _whiteBrush = null;
        private bool _bMouseDown = false;
        private bool _bMouseUp = false;
        private KlineControl _mDayRecord = null;
        private MinuteChart _mMinRecord = null;
        private q_dayBase _mQ_DayBase = null;
        private Q_minBase _mQ_MinBase = null;
        private CycleType _nCycType = CycleType.MIN_5;
        private Q_Index _nIndex = Q_Index.SH;
        private int _nTag = 0;
        private object[] _oCodes;
        private float _xMaxPrice = 0f;
        private float _xMinPrice = 0f;
        private IContainer components = null;
        private static StringFormat sizeF1 = new StringFormat();
        private static StringFormat sizeF2 = new StringFormat();

        public KlineMinuteTips(object ct, int iTag)
        {
            this._oCodes = new object[] { ct };
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.InitializeComponent();
            // The brushes are shared by every tip, so they are made once.
            if (_upBrush == null)
            {
                _upBrush = new SolidBrush(Color.Red);
                _downBrush = new SolidBrush(Color.Green);
                _whiteBrush = new SolidBrush(Color.White);
                _backBrush = new SolidBrush(Color.FromArgb(0xff, 0xf5, 0x9c));
            }
            sizeF1.Alignment = StringAlignment.Near;
            sizeF1.LineAlignment = StringAlignment.Center;
            sizeF1.FormatFlags = StringFormatFlags.NoWrap;
            sizeF2.Alignment = StringAlignment.Near;
            sizeF2.LineAlignment = StringAlignment.Far;
            sizeF2.FormatFlags = StringFormatFlags.NoWrap;
            this._nTag = iTag;
            this._nIndex = Q_Index.SH;
            this._nCycType = CycleType.MIN_5;
            this._bMouseUp = true;
            this._bMouseDown = false;
            this.SetValue(this._nIndex, CycleType.MIN_5, new object[0]);
            this.MouseUp += new MouseEventHandler(this.KlineMinuteTips_MouseUp);
            this.MouseDown += new MouseEventHandler(this.KlineMinuteTips_MouseDown);
        }

        private void KlineMinuteTips_MouseDown(object sender, MouseEventArgs e)
        {
            if (this._bMouseDown)
            {
                this._bMouseDown = false;
            }
            else
            {
                this._bMouseUp = false;
                this._bMouseDown = true;
                base.Invalidate();
            }
        }

        public void SetValue(Q_Index index, CycleType cycle, params object[] objects)
        {
            this._oCodes = objects;
            this._nIndex = index;
            this._nCycType = cycle;
            try
            {
                if (this._nCycType == CycleType.DAY)
                {
                    if ((this._mQ_DayBase != null) && (this._mQ_DayBase.descript != null))
                    {
                        PublicLib.Struct.day[] descript = this._mQ_DayBase.descript;
                        for (int i = 0; i < descript.Length; i++)
                        {
                            if (((descript[i].mClose != 0) && (descript[i].mOpen != 0)) && (descript[i].mTop != 0))
                            {
                                this._xMaxPrice = descript[i].mTop;
                                this._xMinPrice = descript[i].mBottom;
                                break;
                            }
                        }
                    }
                }
                else if ((this._mQ_MinBase != null) && (this._mQ_MinBase.descript != null))
                {
                    var descript = this._mQ_MinBase.descript;
                    for (int item = 0; item < descript.Length; item++)
                    {
                        if (((descript[item].mClose != 0) && (descript[item].mOpen != 0)) && (descript[item].mTop != 0))
                        {
                            this._xMaxPrice = descript[item].mTop;
                            this._xMinPrice = descript[item].mBottom;
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
            base.Invalidate();
        }

        private void KlineMinuteTips_MouseUp(object sender, MouseEventArgs e)
        {
            this._bMouseUp = true;
            base.Invalidate();
        }

        public SolidBrush getCompareDownOrUpBrush(float inNum1, float inNum2)
        {
            if (inNum1 > inNum2)
            {
                return _upBrush;
            }
            if (inNum1 < inNum2)
            {
                return _downBrush;
            }
            return _whiteBrush;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
        }
    }
}
