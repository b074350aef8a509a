/*
 * Puts a MicroPDF417 barcode on a Windows Forms surface and saves it to images. Each public
 * property only stores its value in a private field. The fields start from the MicroPDF417 class
 * defaults, except the resolution, which starts at the screen DPI. Every drawing or saving method
 * first calls SetupBarcode, which copies all fields onto one shared MicroPDF417 instance, then
 * asks that instance to render. Changes made through the properties therefore reach the encoder
 * only at the next draw or save.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace OnBarcode.Barcode.WinForms
{
    /// <summary>
    /// Shows the embedded "logo.bmp" resource as this control's icon in the designer toolbox.
    /// </summary>
    [ToolboxBitmap(typeof(MicroPDF417WinForm), "logo.bmp")]
    public class MicroPDF417WinForm : UserControl
    {
        public MicroPDF417WinForm()
        {
            _data = MicroPDF417.DefaultData;
            _processTilde = MicroPDF417.DefaultProcessTilde ;
            _dataMode = MicroPDF417.DefaultDataMode;
			_version = MicroPDF417.DefaultVersion;
            _macro = MicroPDF417.DefaultMacro;
            _macroSegmentIndex = MicroPDF417.DefaultMacroSegmentIndex;
            _macroSegmentCount = MicroPDF417.DefaultMacroSegmentCount;
            _macroFileIndex = MicroPDF417.DefaultMacroFileIndex;
            
            _imageFormat = MicroPDF417.DefaultImageFormat;
            _autoResize = MicroPDF417.DefaultAutoResize;

            _barAlignment = MicroPDF417.DefaultBarAlignment;
            _uom = MicroPDF417.DefaultUOM;
            _x = MicroPDF417.DefaultX;
            _xToYRatio = MicroPDF417.DefaultXtoYRatio;
            _leftMargin = MicroPDF417.DefaultLeftMargin;
            _rightMargin = MicroPDF417.DefaultRightMargin;
            _topMargin = MicroPDF417.DefaultTopMargin;
            _bottomMargin = MicroPDF417.DefaultBottomMargin;
            // A Graphics object for the control itself is created only to read the display's
            // horizontal DPI, and is disposed at once. For example, a DpiX of 96.0 gives a stored
            // resolution of 96, and the int cast truncates any fraction.
            using (Graphics screen = this.CreateGraphics())
            {
                _resolution = (int)screen.DpiX;
            }
            _rotate = MicroPDF417.DefaultRotate;
            _barcodeWidth = MicroPDF417.DefaultBarcodeWidth;
            _barcodeHeight = MicroPDF417.DefaultBarcodeHeight;
            _foreColor = MicroPDF417.DefaultForeColor;
            _backColor = MicroPDF417.DefaultBackColor;

            // The encoder is created last, and only here. Every method that calls SetupBarcode
            // relies on it being non-null.
            _barcode = new OnBarcode.Barcode.MicroPDF417();
        }
        #region Dispose Method
        /// <summary>
        /// Dispose object
        /// </summary> 
	    protected override void Dispose(bool disposing) 
	    {
		    // Only the base cleanup runs; this class releases nothing of its own here.
		    base.Dispose( disposing );
	    }
        #endregion

        #region Paint Method
        /// <summary> 
        /// Draw barcode on graphics
        /// </summary> 
        protected override void OnPaint(PaintEventArgs e)
        {
            // SetupBarcode is also called inside drawBarcode(Graphics), so that overload works the
            // same when it is called directly instead of from a paint event.
            SetupBarcode();
            drawBarcode(e.Graphics);
        }
        #endregion

        #region Setup Barcode
        private void SetupBarcode()
        {
            // Copies every stored setting onto the shared encoder, overwriting whatever it held
            // before. A new property must be added both here and as a field, or the encoder will
            // never see it.
            _barcode.Data = _data;
            _barcode.ProcessTilde = _processTilde;
            _barcode.DataMode = _dataMode;
			_barcode.Version = _version;
            _barcode.Macro = _macro;
            _barcode.MacroSegmentIndex = _macroSegmentIndex;
            _barcode.MacroSegmentCount = _macroSegmentCount;
            _barcode.MacroFileIndex = _macroFileIndex;
            
            _barcode.ImageFormat = _imageFormat;
            _barcode.AutoResize = _autoResize;

            _barcode.BarAlignment = _barAlignment;
            _barcode.UOM = _uom;
            _barcode.X = _x;
            _barcode.XtoYRatio = _xToYRatio;
            _barcode.LeftMargin = _leftMargin;
            _barcode.RightMargin = _rightMargin;
            _barcode.TopMargin = _topMargin;
            _barcode.BottomMargin = _bottomMargin;
            // The stored resolution is pushed on every call, which undoes any temporary resolution
            // left on the encoder by an earlier call.
            _barcode.Resolution = _resolution;
            _barcode.Rotate = _rotate;
            _barcode.BarcodeWidth = _barcodeWidth;
            _barcode.BarcodeHeight = _barcodeHeight;
            _barcode.BackColor = _backColor;
            _barcode.ForeColor = _foreColor;
        }
        #endregion

        #region DrawBarcode Methods
        /// <summary> 
        /// Generate barcode image to graphics
        /// </summary> 
        public void drawBarcode(Graphics graphics)
        {
            SetupBarcode();
            
            // Draw barcode to graphics
            graphics.PageUnit = GraphicsUnit.Pixel;
            // Pixel units at scale 1 make DrawImage place the bitmap one image pixel per device
            // pixel from the top-left corner.
            graphics.PageScale = 1;
            // The encoder renders at the target surface's DPI, not at the Resolution property.
            // This way the bars map onto that surface's pixels; the stored value is put back after
            // drawing.
            int oldResolution = _barcode.Resolution;
            _barcode.Resolution = (int)graphics.DpiX;

            Bitmap image = _barcode.drawBarcode();
            graphics.DrawImage(image, 0, 0, image.Width, image.Height);

            // Restores the value that SetupBarcode copied from the Resolution property, so the
            // encoder again matches the field.
            _barcode.Resolution = oldResolution;

            // The image is already turned for 90 and 270 degrees, so its sides are the control's.
            this.Width = image.Width;
            // The control takes the size of the rendered image. For example, a 120 by 60 pixel
            // image makes the control 120 by 60, whatever size it had before.
            this.Height = image.Height;
        }

        /// <summary> 
        /// Create and return a barcode image
        /// </summary> 
        public Bitmap drawBarcode()
        {
            // Unlike the Graphics overload, this renders at the Resolution property. That is the
            // screen DPI unless a caller changed it.
            SetupBarcode();

            return _barcode.drawBarcode();
        }

        /// <summary> 
        /// Generate barcode and save as an image
        /// </summary> 
        public void SaveAsImage(System.IO.Stream fileStream)
        {
            SetupBarcode();

            // The encoder writes to the caller's stream; this method neither opens nor closes it.
            _barcode.drawBarcode(fileStream);
        }

        /// <summary> 
        /// Generate barcode and save as an image
        /// </summary> 
        public void SaveAsImage(String filename)
        {
            SetupBarcode();

            // The same as the stream overload, but the encoder is given a path and handles the
            // file itself.
            _barcode.drawBarcode(filename);
        }
        #endregion

        #region Barcode Basic Properties
        [Category("Barcode Basic"), Description("Barcode data value to encode")]
        public String Data
        {
            get { return _data; }
            // Only the field changes; nothing here requests a repaint, so a visible control
            // updates at its next paint.
            set { _data = value; }
        }

        [Category("Barcode Basic"), Description("Process tilde")]
        public Boolean ProcessTilde
        {
            get { return _processTilde; }
            set { _processTilde = value; }
        }

        [Category("Barcode Basic"), Description("MicroPDF417 data encoding mode")]
        public PDF417DataMode DataMode
        {
            get { return _dataMode; }
            // Only the field is stored; the chosen mode is interpreted by the encoder when
            // SetupBarcode passes it on.
            set { _dataMode = value; }
        }

        [Category("Barcode Basic"), Description("MicroPDF417 data encoding mode")]
        public MicroPDF417Version Version
        {
            get { return _version; }
            set { _version = value; }
        }

        [Category("Barcode Basic"), Description("Whether to enable macro MicroPDF417")]
        public Boolean Macro
        {
            get { return _macro; }
            // The three macro values below are passed to the encoder unchanged, whether or not
            // Macro is true. No range or consistency check happens here.
            set { _macro = value; }
        }

        [Category("Barcode Basic"), Description("Macro MicroPDF417 segment index")]
        public Int32 MacroSegmentIndex
        {
            get { return _macroSegmentIndex; }
            set { _macroSegmentIndex = value; }
        }

        [Category("Barcode Basic"), Description("Macro MicroPDF417 segment count")]
        public Int32 MacroSegmentCount
        {
            get { return _macroSegmentCount; }
            set { _macroSegmentCount = value; }
        }

        [Category("Barcode Basic"), Description("Macro MicroPDF417 file index")]
        public Int32 MacroFileIndex
        {
            get { return _macroFileIndex; }
            set { _macroFileIndex = value; }
        }
  
        [Category("Barcode Basic"), Description("Encoding image format")]
        public System.Drawing.Imaging.ImageFormat ImageFormat
        {
            get { return _imageFormat; }
            // The format is passed to the encoder before each render or save.
            set { _imageFormat = value; }
        }
        #endregion

        #region Barcode Size Properties
        [Category("Barcode Size"), Description("Auto resize barcode image")]
        public Boolean AutoResize
        {
            get { return _autoResize; }
            set { _autoResize = value; }
        }

        [Category("Barcode Size"), Description("Barcode horizontal alignment in the image")]
        public AlignmentHori BarAlignment
        {
            get { return _barAlignment; }
            set { _barAlignment = value; }
        }

        [Category("Barcode Size"), Description("Unit of measure for all size related settings")]
        public UnitOfMeasure UOM
        {
            get { return _uom; }
            set { _uom = value; }
        }

        [Category("Barcode Size"), Description("Barcode module width")]
        public Single X
        {
            get { return _x; }
            // Module width is given in the unit chosen by UOM; this class converts nothing.
            set { _x = value; }
        }

        [Category("Barcode Size"), Description("Barcode module width vs module height")]
        public Single XtoYRatio
        {
            get { return _xToYRatio; }
            set { _xToYRatio = value; }
        }

        [Category("Barcode Size"), Description("Barcode image left margin")]
        public Single LeftMargin
        {
            get { return _leftMargin; }
            set { _leftMargin = value; }
        }

        [Category("Barcode Size"), Description("Barcode image right margin")]
        public Single RightMargin
        {
            get { return _rightMargin; }
            set { _rightMargin = value; }
        }

        [Category("Barcode Size"), Description("Barcode image top margin")]
        public Single TopMargin
        {
            get { return _topMargin; }
            set { _topMargin = value; }
        }

        [Category("Barcode Size"), Description("Barcode image bottom margin")]
        public Single BottomMargin
        {
            get { return _bottomMargin; }
            set { _bottomMargin = value; }
        }

        [Category("Barcode Size"), Description("Barcode image resolution in dpi")]
        public Int32 Resolution
        {
            get { return _resolution; }
            // The stored value applies to drawBarcode() and both SaveAsImage overloads.
            // drawBarcode(Graphics) uses the target surface's DPI instead.
            set { _resolution = value; }
        }

        [Category("Barcode Size"), Description("Barcode image orientation")]
        public Rotate Rotate
        {
            get { return _rotate; }
            set { _rotate = value; }
        }

        [Category("Barcode Size"), Description("Barcode image width")]
        public Single BarcodeWidth
        {
            get { return _barcodeWidth; }
            set { _barcodeWidth = value; }
        }

        [Category("Barcode Size"), Description("Barcode image height")]
        public Single BarcodeHeight
        {
            get { return _barcodeHeight; }
            set { _barcodeHeight = value; }
        }
        #endregion

        #region Barcode Color Properties
        [Category("Barcode Color"), Description("Barcode background color")]
        public Color BackColor
        {
            get { return _backColor; }
            set { _backColor = value; }
        }

        [Category("Barcode Color"), Description("Barcode foreground color")]
        public Color ForeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; }
        }
        #endregion

        #region Private Properties
        private String _data;
        private Boolean _processTilde;
        private PDF417DataMode _dataMode;
        private MicroPDF417Version _version;
        private Boolean _macro;
        private Int32 _macroSegmentIndex;
        private Int32 _macroSegmentCount;
        private Int32 _macroFileIndex;
        
        private System.Drawing.Imaging.ImageFormat _imageFormat;
        private Boolean _autoResize;

        private AlignmentHori _barAlignment;
        private UnitOfMeasure _uom;
        private Single _x;
        private Single _xToYRatio;
        private Single _leftMargin;
        private Single _rightMargin;
        private Single _topMargin;
        private Single _bottomMargin;
        private Int32 _resolution;
        private Rotate _rotate;
        private Single _barcodeWidth;
        private Single _barcodeHeight;

        private Color _backColor;
        private Color _foreColor;

        /// <summary>
        /// The single encoder is shared by all drawing and saving methods. Its settings are
        /// whatever the most recent SetupBarcode call left there.
        /// </summary>
        private OnBarcode.Barcode.MicroPDF417 _barcode;
        #endregion
    }
}
