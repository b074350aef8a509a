using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace OnBarcode.Barcode.WinForms
{
    [ToolboxBitmap(typeof(LinearWinForm), "logo.bmp")]
    public class LinearWinForm : UserControl
    {
        #region Private Members
        private BarcodeType _Type;
        private string _Data;
        private bool _AddCheckSum;
        private bool _AutoResize;
        private AlignmentHori _BarAlignment;
        private UnitOfMeasure _UOM;
        private float _X;
        private float _Y;
        private float _LeftMargin;
        private float _RightMargin;
        private float _TopMargin;
        private float _BottomMargin;
        private int _Resolution;
        private Rotate _Rotate;
        private float _BarcodeWidth;
        private float _BarcodeHeight;
        private Color _ForeColor;
        private Color _BackColor;
        private Font _TopTextFont;
        private Color _TopTextColor;
        private bool _ShowText;
        private bool _ShowCheckSumChar;
        private Font _TextFont;
        private float _TextMargin;
        private Color _TextColor;
        private ImageFormat _Format;
        private string _SupData;
        private float _SupHeight;
        private float _SupSpace;
        private int _UPCENumber;
        private float _I;
        private float _N;
        private bool _ShowStartStopInText;
        private float _BearerBarHori;
        private float _BearerBarVert;
        private bool _ProcessTilde;
        private FNC1 _FNC1;
        private int _ApplicationIndicator;
        private CodabarStartStopChar _CodabarStartChar;
        private CodabarStartStopChar _CodabarStopChar;
        private float _ShortTallRatio;
        private bool _CompositeSymbol;
        private int _SegmentWidth;

        /// <summary>
        /// One encoder serves every render of this control. prepareBarcode overwrites all of its
        /// settings before each use, so the fields above always decide the output.
        /// </summary>
        private Linear linear;
        #endregion

        #region Public Constructor
        /// <summary>
        /// Every setting starts from the encoder's published defaults, except Resolution, which
        /// comes from the screen. Designer values overwrite these after construction.
        /// </summary>
        public LinearWinForm()
        {
            _Type = Linear.DefaultType;
            _Data = Linear.DefaultData;
            _AddCheckSum = Linear.DefaultAddCheckSum;
            _AutoResize = Linear.DefaultAutoResize;
            _BarAlignment = Linear.DefaultBarAlignment;
            _UOM = Linear.DefaultUOM;
            _X = Linear.DefaultX;
            _Y = Linear.DefaultY;
            _LeftMargin = Linear.DefaultLeftMargin;
            _RightMargin = Linear.DefaultRightMargin;
            _TopMargin = Linear.DefaultTopMargin;
            _BottomMargin = Linear.DefaultBottomMargin;
            // CreateGraphics is used only to read the display DPI, and the object is disposed
            // straight away.
            using (Graphics screen = this.CreateGraphics())
            {
                // Truncated to an int, so 96.0 gives 96 and 120.0 gives 120.
                _Resolution = (int)screen.DpiX;
            }
            _Rotate = Linear.DefaultRotate;
            _BarcodeWidth = Linear.DefaultBarcodeWidth;
            _BarcodeHeight = Linear.DefaultBarcodeHeight;
            _ForeColor = Linear.DefaultForeColor;
            _BackColor = Linear.DefaultBackColor;
            _TopTextFont = Linear.DefaultTopTextFont;
            _TopTextColor = Linear.DefaultTopTextColor;
            _ShowText = Linear.DefaultShowText;
            _ShowCheckSumChar = Linear.DefaultShowCheckSumChar;
            _TextFont = Linear.DefaultTextFont;
            _TextMargin = Linear.DefaultTextMargin;
            _TextColor = Linear.DefaultTextColor;
            _Format = Linear.DefaultImageFormat;
            _SupData = Linear.DefaultSupData;
            _SupHeight = Linear.DefaultSupHeight;
            _SupSpace = Linear.DefaultSupSpace;
            _UPCENumber = Linear.DefaultUPCENumber;
            _I = Linear.DefaultI;
            _N = Linear.DefaultN;
            _ShowStartStopInText = Linear.DefaultShowStartStopInText;
            _BearerBarHori = Linear.DefaultBearerBarHori;
            _BearerBarVert = Linear.DefaultBearerBarVert;
            _ProcessTilde = Linear.DefaultProcessTilde;
            _FNC1 = Linear.DefaultFNC1;
            _ApplicationIndicator = Linear.DefaultApplicationIndicator;
            _CodabarStartChar = Linear.DefaultCodabarStartChar;
            _CodabarStopChar = Linear.DefaultCodabarStopChar;
            _ShortTallRatio = Linear.DefaultShortTallRatio;
            _CompositeSymbol = Linear.DefaultCompositeSymbol;
            _SegmentWidth = Linear.DefaultSegmentWidth;

            linear = new Linear();
        }
        #endregion

        #region Public Override Methods
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        public override void Refresh()
        {
            base.Refresh();
        }

        /// <summary>
        /// drawBarcode(Graphics) pushes all properties to the encoder itself, so each paint
        /// reflects the current values. Setters never repaint; a change needs Invalidate or Refresh
        /// to show.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            drawBarcode(e.Graphics);
        }
        #endregion

        #region Custom Methods
        /// <summary>
        /// Every render path calls this first. All values are copied unconditionally, so settings
        /// that apply to other symbologies are sent too; which ones matter depends on Type.
        /// </summary>
        void prepareBarcode()
        {
            linear.Type = _Type;
            linear.Data = _Data;
            linear.AddCheckSum = _AddCheckSum;
            linear.AutoResize = _AutoResize;
            linear.BarAlignment = _BarAlignment;
            linear.UOM = _UOM;
            linear.X = _X;
            linear.Y = _Y;
            linear.LeftMargin = _LeftMargin;
            linear.RightMargin = _RightMargin;
            linear.TopMargin = _TopMargin;
            linear.BottomMargin = _BottomMargin;
            // Bitmaps and saved files use this value. drawBarcode(Graphics) replaces it with the
            // target's DPI only during the on-screen draw.
            linear.Resolution = _Resolution;
            linear.Rotate = _Rotate;
            linear.BarcodeWidth = _BarcodeWidth;
            linear.BarcodeHeight = _BarcodeHeight;
            // Only BackgroundColor and ForegroundColor reach the encoder. The control's inherited
            // BackColor and ForeColor have no effect on the bars.
            linear.BackColor = _BackColor;
            linear.ForeColor = _ForeColor;
            linear.TopTextFont = _TopTextFont;
            linear.TopTextColor = _TopTextColor;
            linear.ShowText = _ShowText;
            linear.ShowCheckSumChar = _ShowCheckSumChar;
            linear.TextFont = _TextFont;
            linear.TextMargin = _TextMargin;
            linear.TextColor = _TextColor;
            // The encoder receives this on every render, including on-screen drawing.
            linear.Format = _Format;
            linear.SupData = _SupData;
            linear.SupHeight = _SupHeight;
            linear.SupSpace = _SupSpace;
            linear.UPCENumber = _UPCENumber;
            linear.I = _I;
            linear.N = _N;
            linear.ShowStartStopInText = _ShowStartStopInText;
            linear.BearerBarHori = _BearerBarHori;
            linear.BearerBarVert = _BearerBarVert;
            linear.ProcessTilde = _ProcessTilde;
            linear.FNC1 = _FNC1;
            linear.ApplicationIndicator = _ApplicationIndicator;
            linear.CodabarStartChar = _CodabarStartChar;
            linear.CodabarStopChar = _CodabarStopChar;
            linear.ShortTallRatio = _ShortTallRatio;
            linear.CompositeSymbol = _CompositeSymbol;
            linear.SegmentWidth = _SegmentWidth;
        }

        /// <summary>
        /// Render barcode on a specific graphics context.
        /// <seealso cref="drawBarcode()"/>
        /// </summary>
        /// <param name="graphics">Graphics context for barcode rendering.</param>
        public void drawBarcode(Graphics graphics)
        {
            prepareBarcode();
            //	make the graphics non-scalable
            graphics.PageUnit = GraphicsUnit.Pixel;
            // With pixel units at scale 1, one drawing unit is one device pixel, so a page
            // transform left on the context cannot stretch the encoder's pixel output.
            graphics.PageScale = 1.0f;
            //	draw the barcode in the resolution of the graphics context
            int oldResolution = linear.Resolution;
            linear.Resolution = (int)graphics.DpiX;        // set as screen dpi
            Bitmap image = linear.drawBarcode();
            graphics.DrawImage(image, 0, 0, image.Width, image.Height);
            // Restoring puts the encoder back to the Resolution property. For example, Resolution
            // 300 on a 96 dpi screen draws at 96 here, while drawBarcode() and SaveAsImage still
            // render at 300.
            linear.Resolution = oldResolution;
            // The image is already turned for 90 and 270 degrees, so its sides are the control's.
            base.Width = image.Width;
            base.Height = image.Height;
        }

        /// <summary>
        /// Render barcode on an image in memory.
        /// </summary>
        /// <returns>Returns the image of barcode</returns>
        public Bitmap drawBarcode()
        {
            prepareBarcode();
            return linear.drawBarcode();
        }

        /// <summary>
        /// Save the barcode to a stream with encoding settings specified in class properties.
        /// <seealso cref="drawBarcode()"/>
        /// <seealso cref="Format "/>
        /// </summary>
        /// <param name="fileStream">The stream the barcode image is written to</param>
        public void SaveAsImage(Stream fileStream)
        {
            prepareBarcode();
            linear.drawBarcode(fileStream);
        }

        /// <summary>
        /// Save the barcode to a file with encoding settings specified in class properties.
        /// <seealso cref="drawBarcode()"/>
        /// <seealso cref="Format "/>
        /// </summary>
        /// <param name="filename">The barcode image's file path</param>
        public void SaveAsImage(string filename)
        {
            prepareBarcode();
            linear.drawBarcode(filename);
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// This picks the symbology, and it decides which of the symbology-specific settings below
        /// take effect.
        /// </summary>
        [Category("Barcode Basic")]
        [Description("Barcode symbology type.")]
        public BarcodeType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        /// <summary>
        ///  Barcode data to be encoded.
        /// </summary>
        [Category("Barcode Basic")]
        [Description("Barcode data to be encoded.")]
        public string Data
        {
            get { return _Data; }
            set { _Data = value; }
        }

        /// <summary>
        /// Determine whether to add checksum digit(s) to the end of barcode data.
        /// </summary>
        [Category("Barcode Basic")]
        [Description("Determine whether to add checksum digit(s) to the end of barcode data.")]
        public bool AddCheckSum
        {
            get { return _AddCheckSum; }
            set { _AddCheckSum = value; }
        }

        /// <summary>
        ///  Barcode encoding image format. Valid formates are Bmp, Gif, Jpeg, Png and Tiff.
        /// </summary>
        [Category("Barcode Basic")]
        [Description("Barcode encoding image format. Valid formates are Bmp, Gif, Jpeg, Png and Tiff.")]
        public System.Drawing.Imaging.ImageFormat Format
        {
            get { return this._Format; }
            set { this._Format = value; }
        }


        /// <summary>
        /// Determine whether to resize the barcode image when manual setting does not meet the barcode specification.
        /// </summary>
        [Category("Barcode Size")]
        [Description("Determine whether to resize the barcode image when manual setting does not meet the barcode specification.")]
        public bool AutoResize
        {
            get { return _AutoResize; }
            set { _AutoResize = value; }
        }

        /// <summary>
        ///  Barcode bar horizontal alignment in the barcode.
        /// </summary>
        [Category("Barcode Size")]
        [Description("Barcode bar horizontal alignment in the barcode.")]
        public AlignmentHori BarAlignment
        {
            get { return _BarAlignment; }
            set { _BarAlignment = value; }
        }

        /// <summary>
        ///  Unit of measure for all size related settings.
        /// </summary>
        [Category("Barcode Size")]
        [Description("Unit of measure for all size related settings.")]
        public UnitOfMeasure UOM
        {
            get { return _UOM; }
            set { _UOM = value; }
        }

        /// <summary>
        ///  Barcode module width (the narrowest bar width).
        /// </summary>
        [Category("Barcode Size")]
        [Description("Barcode module width (the narrowest bar width).")]
        public float X
        {
            get { return _X; }
            set { _X = value; }
        }

        /// <summary>
        ///  Barcode module height (bar height).
        /// </summary>
        [Category("Barcode Size")]
        [Description("Barcode module height (bar height).")]
        public float Y
        {
            get { return _Y; }
            set { _Y = value; }
        }


        /// <summary>
        ///  Barcode image left margin.
        /// </summary>
        [Category("Barcode Size")]
        [Description("Barcode image left margin.")]
        public float LeftMargin
        {
            get { return _LeftMargin; }
            set { _LeftMargin = value; }
        }

        /// <summary>
        ///  Barcode image right margin.
        /// </summary>
        [Category("Barcode Size")]
        [Description("Barcode image right margin.")]
        public float RightMargin
        {
            get { return _RightMargin; }
            set { _RightMargin = value; }
        }

        /// <summary>
        ///  Barcode image top margin.
        /// </summary>
        [Category("Barcode Size")]
        [Description("Barcode image top margin.")]
        public float TopMargin
        {
            get { return _TopMargin; }
            set { _TopMargin = value; }
        }

        /// <summary>
        ///  Barcode image bottom margin.
        /// </summary>
        [Category("Barcode Size")]
        [Description("Barcode image bottom margin.")]
        public float BottomMargin
        {
            get { return _BottomMargin; }
            set { _BottomMargin = value; }
        }

        /// <summary>
        ///  Barcode image resolution in dpi.
        /// </summary>
        [Category("Barcode Size")]
        [Description("Barcode image resolution in api.")]
        public int Resolution
        {
            get { return _Resolution; }
            set { _Resolution = value; }
        }

        /// <summary>
        ///  Barcode image orientation.
        /// </summary>
        [Category("Barcode Size")]
        [Description("Barcode image orientation.")]
        public Rotate Rotate
        {
            get { return _Rotate; }
            set { _Rotate = value; }
        }

        /// <summary>
        ///  Barcode image width.
        /// </summary>
        [Category("Barcode Size")]
        [Description("Barcode image width.")]
        public float Width
        {
            get { return _BarcodeWidth; }
            set { _BarcodeWidth = value; }
        }

        /// <summary>
        ///  Barcode image height.
        /// </summary>
        [Category("Barcode Size")]
        [Description("Barcode image height.")]
        public float Height
        {
            get { return _BarcodeHeight; }
            set { _BarcodeHeight = value; }
        }

        /// <summary>
        ///  Barcode background color.
        /// </summary>
        [Category("Barcode Color")]
        [Description("Barcode background color.")]
        public Color BackgroundColor
        {
            get { return _BackColor; }
            set { _BackColor = value; }
        }

        /// <summary>
        ///  Barcode foreground color.
        /// </summary>
        [Category("Barcode Color")]
        [Description("Barcode foreground color.")]
        public Color ForegroundColor
        {
            get { return _ForeColor; }
            set { _ForeColor = value; }
        }

        /// <summary>
        ///  Barcode top text font style. Only available for ISBN and ISSN.
        /// </summary>
        [Category("Barcode ISBN/ISSN")]
        [Description("Barcode top text font style. Only available for ISBN and ISSN.")]
        public Font TopTextFont
        {
            get { return _TopTextFont; }
            set { _TopTextFont = value; }
        }

        /// <summary>
        ///  Barcode top text color. Only available for ISBN and ISSN.
        /// </summary>
        [Category("Barcode ISBN/ISSN")]
        [Description("Barcode top text color. Only available for ISBN and ISSN.")]
        public Color TopTextColor
        {
            get { return _TopTextColor; }
            set { _TopTextColor = value; }
        }

        /// <summary>
        ///  Determine whether to display barcode data (human-readable text).
        /// </summary>
        [Category("Barcode Text")]
        [Description("Determine whether to display barcode data (human-readable text).")]
        public bool ShowText
        {
            get { return _ShowText; }
            set { _ShowText = value; }
        }

        /// <summary>
        ///  Determine whether to display checksum digit(s) in barcode data.
        /// </summary>
        [Category("Barcode Text")]
        [Description("Determine whether to display checksum digit(s) in barcode data.")]
        public bool ShowCheckSumChar
        {
            get { return _ShowCheckSumChar; }
            set { _ShowCheckSumChar = value; }
        }

        /// <summary>
        ///  Barcode human-readable text (data) font style.
        /// </summary>
        [Category("Barcode Text")]
        [Description("Barcode human-readable text (data) font style.")]
        public Font TextFont
        {
            get { return _TextFont; }
            set { _TextFont = value; }
        }

        /// <summary>
        ///  Space between barcode bar and its human-readable text (data).
        /// </summary>
        [Category("Barcode Text")]
        [Description("Space between barcode bar and its human-readable text (data).")]
        public float TextMargin
        {
            get { return _TextMargin; }
            set { _TextMargin = value; }
        }

        /// <summary>
        ///  Barcode human-readable text (data) color.
        /// </summary>
        [Category("Barcode Text")]
        [Description("Barcode human-readable text (data) color.")]
        public Color TextColor
        {
            get { return _TextColor; }
            set { _TextColor = value; }
        }

        /// <summary>
        /// Supplement data which should be 2 or 5 digits. Only available for EAN8, EAN13, UPCA, UPCE, ISBN and ISSN.
        /// </summary>
        [Category("Barcode UPC/EAN")]
        [Description("Supplement data which should be 2 or 5 digits. Only available for EAN8, EAN13, UPCA, UPCE, ISBN and ISSN.")]
        public string SupData
        {
            get { return _SupData; }
            set { _SupData = value; }
        }

        /// <summary>
        ///  Supplement symbology bar height which is a multiple of Y, 0 - 1.0(100%) inclusive. Only available for EAN8, EAN13, UPCA, UPCE, ISBN and ISSN.
        /// </summary>
        [Category("Barcode UPC/EAN")]
        [Description("Supplement symbology bar height which is a multiple of Y, 0 - 1.0(100%) inclusive. Only available for EAN8, EAN13, UPCA, UPCE, ISBN and ISSN.")]
        public float SupHeight
        {
            get { return _SupHeight; }
            set { _SupHeight = value; }
        }

        /// <summary>
        ///  Separation between the barcode and the supplement symbology. Only available for EAN8, EAN13, UPCA, UPCE, ISBN and ISSN.
        /// </summary>
        [Category("Barcode UPC/EAN")]
        [Description("Separation between the barcode and the supplement symbology. Only available for EAN8, EAN13, UPCA, UPCE, ISBN and ISSN.")]
        public float SupSpace
        {
            get { return _SupSpace; }
            set { _SupSpace = value; }
        }

        /// <summary>
        ///  Determine the encoding system in UPC-E. UPCE Number System. Valid values are 0 and 1.
        /// </summary>
        [Category("Barcode UPC/EAN")]
        [Description("Determine the encoding system in UPC-E. UPCE Number System. Valid values are 0 and 1.")]
        public int UPCENumber
        {
            get { return _UPCENumber; }
            set { _UPCENumber = value; }
        }

        /// <summary>
        ///  The space between two characters in Code 39 whose value is a multiple of X.
        /// </summary>
        [Category("Barcode Code39")]
        [Description("The space between two characters in Code 39 whose value is a multiple of X.")]
        public float I
        {
            get { return _I; }
            set { _I = value; }
        }

        /// <summary>
        /// Wide bar to the narrowest bar ratio, 2.0 - 3.0 inclusive. Only available for CODABAR, CODE2OF5, CODE39, ITF14, IDENTCODE and INTERLEAVED25.
        /// </summary>
        [Category("Barcode Code39")]
        [Description("Wide bar to the narrowest bar ratio, 2.0 - 3.0 inclusive. Only available for CODABAR, CODE2OF5, CODE39, ITF14, IDENTCODE and INTERLEAVED25.")]
        public float N
        {
            get { return _N; }
            set { _N = value; }
        }

        /// <summary>
        ///  Determine whether to display the start and stop characters (*) on both sides of Code 39 barcode.
        /// </summary>
        [Category("Barcode Code39")]
        [Description("Determine whether to display the start and stop characters (*) on both sides of Code 39 barcode.")]
        public bool ShowStartStopInText
        {
            get { return _ShowStartStopInText; }
            set { _ShowStartStopInText = value; }
        }

        /// <summary>
        ///  The value of ITF14 horizontal bearer bars. Valid value is 0 - 10 which is a multiple of X.
        /// </summary>
        [Category("Barcode ITF14")]
        [Description("The value of ITF14 horizontal bearer bars. Valid value is 0 - 10 which is a multiple of X.")]
        public float BearerBarHori
        {
            get { return _BearerBarHori; }
            set { _BearerBarHori = value; }
        }

        /// <summary>
        ///  The value of ITF14 vertical bearer bars. Valid value is 0 - 10 which is a multiple of X.
        /// </summary>
        [Category("Barcode ITF14")]
        [Description("The value of ITF14 vertical bearer bars. Valid value is 0 - 10 which is a multiple of X.")]
        public float BearerBarVert
        {
            get { return _BearerBarVert; }
            set { _BearerBarVert = value; }
        }

        /// <summary>
        ///  When enabled, the tilde character (~) can be used to specify special characters in the input data of Code 39, Code 128, and EAN128.
        /// </summary>
        [Category("Barcode Code128")]
        [Description("When enabled, the tilde character (~) can be used to specify special characters in the input data of Code 39, Code 128, and EAN128.")]
        public bool ProcessTilde
        {
            get { return _ProcessTilde; }
            set { _ProcessTilde = value; }
        }

        /// <summary>
        ///  The single character Function Code 1, which is used to specify that a Code 128 is a GS1-128 barcode.
        /// </summary>
        [Category("Barcode Code128")]
        [Description("The single character Function Code 1, which is used to specify that a Code 128 is a GS1-128 barcode.")]
        public FNC1 FNC1
        {
            get { return _FNC1; }
            set { _FNC1 = value; }
        }

        /// <summary>
        ///  Application Identifier (AI) defines the purpose of the data in the symbol and how it is to be used. An AI is commonly used in GS1 barcodes.
        /// </summary>
        [Category("Barcode Code128")]
        [Description("Application Identifier (AI) defines the purpose of the data in the symbol and how it is to be used. An AI is commonly used in GS1 barcodes.")]
        public int ApplicationIndicator
        {
            get { return _ApplicationIndicator; }
            set { _ApplicationIndicator = value; }
        }

        /// <summary>
        ///  Codabar start character. Valid values are A, B, C and D.
        /// </summary>
        [Category("Barcode Codabar")]
        [Description("Codabar start character. Valid values are A, B, C and D.")]
        public CodabarStartStopChar CodabarStartChar
        {
            get { return _CodabarStartChar; }
            set { _CodabarStartChar = value; }
        }

        /// <summary>
        ///  Codabar stop character. Valid values are A, B, C and D.
        /// </summary>
        [Category("Barcode Codabar")]
        [Description("Codabar stop character. Valid values are A, B, C and D.")]
        public CodabarStartStopChar CodabarStopChar
        {
            get { return _CodabarStopChar; }
            set { _CodabarStopChar = value; }
        }

        /// <summary>
        ///  Short bar to tall bar ratio, 0 - 1.0 inclusive. Only available for PLANET and POSTNET.
        /// </summary>
        [Category("Barcode Postnet Planet")]
        [Description("Short bar to tall bar ratio, 0 - 1.0 inclusive. Only available for PLANET and POSTNET.")]
        public float ShortTallRatio
        {
            get { return _ShortTallRatio; }
            set { _ShortTallRatio = value; }
        }

        [Category("Barcode Databar")]
        [Description("")]
        public bool CompositeSymbol
        {
            get { return _CompositeSymbol; }
            set { _CompositeSymbol = value; }
        }

        [Category("Barcode Databar")]
        [Description("")]
        public int SegmentWidth
        {
            get { return _SegmentWidth; }
            set { _SegmentWidth = value; }
        }
        #endregion

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // LinearWinForm
            // 
            this.Name = "LinearWinForm";
            this.Size = new System.Drawing.Size(277, 76);
            this.ResumeLayout(false);

        }
    }
}
