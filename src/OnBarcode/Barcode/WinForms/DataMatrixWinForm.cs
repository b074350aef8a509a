using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace OnBarcode.Barcode.WinForms
{
    [ToolboxBitmap(typeof(DataMatrixWinForm), "logo.bmp")]
    public class DataMatrixWinForm : UserControl
    {
        #region Private Members
        private string _Data;
        private bool _ProcessTilde;
        private DataMatrixDataMode _DataMode;
        private DataMatrixFormatMode _FormatMode;
        private FNC1 _FNC1;
        private int _ApplicationIndicator;
        private bool _StructuredAppend;
        private int _SymbolCount;
        private int _SymbolIndex;
        private int _FileId;
        private System.Drawing.Imaging.ImageFormat _Format;
        private bool _AutoResize;
        private AlignmentHori _BarAlignment;
        private UnitOfMeasure _UOM;
        private float _X;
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

        /// <summary>
        /// One encoder serves every render of this control. prepareBarcode overwrites all of its
        /// settings before each use, so the fields above always decide the output.
        /// </summary>
        private DataMatrix dataMatrix;

        #endregion

        #region Public Constructor
        /// <summary>
        /// Every setting starts from the encoder's published defaults, except Resolution, which
        /// comes from the screen. Properties set in the designer are applied after this constructor
        /// runs.
        /// </summary>
        public DataMatrixWinForm()
        {
            _Data = DataMatrix.DefaultData;
            _ProcessTilde = DataMatrix.DefaultProcessTilde;
            _DataMode = DataMatrix.DefaultDataMode;
            _FormatMode = DataMatrix.DefaultFormatMode;
            _FNC1 = DataMatrix.DefaultFNC1;
            _ApplicationIndicator = DataMatrix.DefaultApplicationIndicator;
            _StructuredAppend = DataMatrix.DefaultStructureAppend;
            _SymbolCount = DataMatrix.DefaultSymbolCount;
            _SymbolIndex = DataMatrix.DefaultSymbolIndex;
            _FileId = DataMatrix.DefaultFileId;
            _Format = DataMatrix.DefaultImageFormat;
            _AutoResize = DataMatrix.DefaultAutoResize;
            _BarAlignment = DataMatrix.DefaultBarAlignment;
            _UOM = DataMatrix.DefaultUOM;
            _X = DataMatrix.DefaultX;
            _LeftMargin = DataMatrix.DefaultLeftMargin;
            _RightMargin = DataMatrix.DefaultRightMargin;
            _TopMargin = DataMatrix.DefaultTopMargin;
            _BottomMargin = DataMatrix.DefaultBottomMargin;
            // CreateGraphics is used only to read the display DPI. The object is disposed at once,
            // and only its horizontal DPI is kept.
            using (Graphics screen = this.CreateGraphics())
            {
                // Truncated to an int, so 96.0 gives 96 and 144.0 gives 144.
                _Resolution = (int)screen.DpiX;
            }
            _Rotate = DataMatrix.DefaultRotate;
            _BarcodeWidth = DataMatrix.DefaultBarcodeWidth;
            _BarcodeHeight = DataMatrix.DefaultBarcodeHeight;
            _ForeColor = DataMatrix.DefaultForeColor;
            _BackColor = DataMatrix.DefaultBackColor;

            dataMatrix = new DataMatrix();
        }
        #endregion

        #region Public Override Methods
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each paint pushes all current properties to the encoder before drawing.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            prepareBarcode();
            drawBarcode(e.Graphics);
        }
        #endregion

        #region Custom Methods
        /// <summary>
        /// Every render path calls this first. Property setters only store fields and never
        /// repaint, so a change shows up only on the next paint, draw or save.
        /// </summary>
        void prepareBarcode()
        {
            dataMatrix.Data = _Data;
            dataMatrix.ProcessTilde = _ProcessTilde;
            dataMatrix.DataMode = _DataMode;
            dataMatrix.FormatMode = _FormatMode;
            dataMatrix.FNC1 = _FNC1;
            dataMatrix.ApplicationIndicator = _ApplicationIndicator;
            dataMatrix.StructuredAppend = _StructuredAppend;
            dataMatrix.SymbolCount = _SymbolCount;
            dataMatrix.SymbolIndex = _SymbolIndex;
            dataMatrix.FileId = _FileId;
            dataMatrix.ImageFormat = _Format;
            dataMatrix.AutoResize = _AutoResize;
            dataMatrix.BarAlignment = _BarAlignment;
            dataMatrix.UOM = _UOM;
            dataMatrix.X = _X;
            dataMatrix.LeftMargin = _LeftMargin;
            dataMatrix.RightMargin = _RightMargin;
            dataMatrix.TopMargin = _TopMargin;
            dataMatrix.BottomMargin = _BottomMargin;
            // Bitmaps and saved files use this value. drawBarcode(Graphics) replaces it with the
            // target's DPI only for the duration of the on-screen draw.
            dataMatrix.Resolution = _Resolution;
            dataMatrix.Rotate = _Rotate;
            dataMatrix.BarcodeWidth = _BarcodeWidth;
            dataMatrix.BarcodeHeight = _BarcodeHeight;
            // Only BackgroundColor and ForegroundColor reach the encoder. The control's inherited
            // BackColor and ForeColor have no effect on the barcode.
            dataMatrix.BackColor = _BackColor;
            dataMatrix.ForeColor = _ForeColor;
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
            int oldResolution = dataMatrix.Resolution;
            dataMatrix.Resolution = (int)graphics.DpiX;        // set as screen dpi
            Bitmap image = dataMatrix.drawBarcode();
            graphics.DrawImage(image, 0, 0, image.Width, image.Height);
            // Restoring puts the encoder back to the Resolution property. For example, Resolution
            // 300 on a 96 dpi screen draws at 96 here, while drawBarcode() and SaveAsImage still
            // render at 300.
            dataMatrix.Resolution = oldResolution;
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
            return dataMatrix.drawBarcode();
        }

        /// <summary>
        /// Save the barcode to a stream with encoding settings specified in class properties.
        /// <seealso cref="drawBarcode()"/>
        /// <seealso cref="ImageFormat"/>
        /// </summary>
        /// <param name="fileStream">The stream the barcode image is written to</param>
        public void SaveAsImage(Stream fileStream)
        {
            prepareBarcode();
            dataMatrix.drawBarcode(fileStream);
        }

        /// <summary>
        /// Save the barcode to a file with encoding settings specified in class properties.
        /// <seealso cref="drawBarcode()"/>
        /// <seealso cref="ImageFormat"/>
        /// </summary>
        /// <param name="filename">The barcode image's file path</param>
        public void SaveAsImage(string filename)
        {
            prepareBarcode();
            dataMatrix.drawBarcode(filename);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The barcode value to encode.
        /// </summary>
        [Category("Barcode Basic")]
        [Description("Barcode data value to encode")]
        public string Data
        {
            get { return _Data; }
            set { _Data = value; }
        }

        /// <summary>
        /// When enabled, the tilde character (~) can be used to specify special characters in the input data.
        /// </summary>
        [Category("Barcode Basic")]
        [Description("When enabled, the tilde character (~) can be used to specify special characters in the input data.")]
        public bool ProcessTilde
        {
            get { return _ProcessTilde; }
            set { _ProcessTilde = value; }
        }

        /// <summary>
        ///  Specify how the information is encoded in Data Matrix barcode.
        /// </summary>
        [Category("Barcode Basic")]
        [Description("Specify how the information is encoded in Data Matrix barcode.")]
        public DataMatrixDataMode DataMode
        {
            get { return _DataMode; }
            set { _DataMode = value; }
        }

        /// <summary>
        ///  Data Matrix format mode. 
        /// </summary>
        [Category("Barcode Basic")]
        [Description("Data Matrix format mode.")]
        public DataMatrixFormatMode FormatMode
        {
            get { return _FormatMode; }
            set { _FormatMode = value; }
        }

        /// <summary>
        ///  Data Matrix FNC1 mode, which is used to specify that a Data Matrix is GS1 compatible.
        /// </summary>
        [Category("Barcode Basic")]
        [Description("Data Matrix FNC1 mode, which is used to specify that a Data Matrix is GS1 compatible.")]
        public FNC1 FNC1
        {
            get { return _FNC1; }
            set { _FNC1 = value; }
        }

        /// <summary>
        ///  Datamatrix application indicator
        /// </summary>
        [Category("Barcode Basic")]
        [Description("Datamatrix application indicator")]
        public int ApplicationIndicator
        {
            get { return _ApplicationIndicator; }
            set { _ApplicationIndicator = value; }
        }

        /// <summary>
        ///  Determine whether to append multi Data Matrix into one.
        /// </summary>
        [Category("Barcode Basic")]
        [Description("Determine whether to append multi Data Matrix into one.")]
        public bool StructuredAppend
        {
            get { return _StructuredAppend; }
            set { _StructuredAppend = value; }
        }

        /// <summary>
        ///  Symbol count.
        /// </summary>
        [Category("Barcode Basic")]
        [Description("Symbol count.")]
        public int SymbolCount
        {
            get { return _SymbolCount; }
            set { _SymbolCount = value; }
        }

        /// <summary>
        ///  Symbol index.
        /// </summary>
        [Category("Barcode Basic")]
        [Description("Symbol index.")]
        public int SymbolIndex
        {
            get { return _SymbolIndex; }
            set { _SymbolIndex = value; }
        }

        /// <summary>
        ///  File ID.
        /// </summary>
        [Category("Barcode Basic")]
        [Description("File ID.")]
        public int FileId
        {
            get { return _FileId; }
            set { _FileId = value; }

        }

        /// <summary>
        /// Determine whether to resize the barcode image when manual setting does not meet the barcode specification.
        /// </summary>
        [Category("Barcode Size")]
        [Description("Auto resize barcode image")]
        public bool AutoResize
        {
            get { return _AutoResize; }
            set { _AutoResize = value; }
        }

        /// <summary>
        ///  Barcode horizontal alignment in the image
        /// </summary>
        [Category("Barcode Size")]
        [Description("Barcode horizontal alignment in the image")]
        public AlignmentHori BarAlignment
        {
            get { return _BarAlignment; }
            set { _BarAlignment = value; }
        }

        /// <summary>
        ///  Unit of measure used for all size related settings
        /// </summary>
        [Category("Barcode Size")]
        [Description("Unit of measure for all size related settings")]
        public UnitOfMeasure UOM
        {
            get { return _UOM; }
            set { _UOM = value; }
        }

        /// <summary>
        /// Barcode module width. It is the center to center distance of two modules, in the unit of UOM.
        /// </summary>
        [Category("Barcode Size")]
        [Description("Barcode module width.")]
        public float X
        {
            get { return _X; }
            set { _X = value; }
        }

        /// <summary>
        ///  Barcode image left margin.
        /// </summary>
        [Category("Barcode Size")]
        [Description("Barcode image left margin")]
        public float LeftMargin
        {
            get { return _LeftMargin; ; }
            set { _LeftMargin = value; }
        }

        /// <summary>
        ///  Barcode image right margin.
        /// </summary>
        [Category("Barcode Size")]
        [Description("Barcode image right margin")]
        public float RightMargin
        {
            get { return _RightMargin; }
            set { _RightMargin = value; }
        }

        /// <summary>
        ///  Barcode image top margin.
        /// </summary>
        [Category("Barcode Size")]
        [Description("Barcode image top margin")]
        public float TopMargin
        {
            get { return _TopMargin; }
            set { _TopMargin = value; }
        }

        /// <summary>
        ///  Barcode image bottom margin.
        /// </summary>
        [Category("Barcode Size")]
        [Description("Barcode image bottom margin")]
        public float BottomMargin
        {
            get { return _BottomMargin; }
            set { _BottomMargin = value; }
        }

        /// <summary>
        ///  Barcode image resolution in dpi.
        /// </summary>
        [Category("Barcode Size")]
        [Description("Barcode image resolution in dpi")]
        public int Resolution
        {
            get { return _Resolution; }
            set { _Resolution = value; }
        }

        /// <summary>
        ///  Barcode image orientation
        /// </summary>
        [Category("Barcode Size")]
        [Description("Barcode image orientation")]
        public Rotate Rotate
        {
            get { return _Rotate; }
            set { _Rotate = value; }
        }

        /// <summary>
        ///  Barcode image width.
        /// </summary>
        [Category("Barcode Size")]
        [Description("Barcode image width")]
        public float Width
        {
            get { return _BarcodeWidth; }
            set { _BarcodeWidth = value; }
        }

        /// <summary>
        ///  Barcode image height.
        /// </summary>
        [Category("Barcode Size")]
        [Description("Barcode image height")]
        public float Height
        {
            get { return _BarcodeHeight; }
            set { _BarcodeHeight = value; }
        }

        /// <summary>
        ///  Barcode background color.
        /// </summary>
        [Category("Barcode Color")]
        [Description("Barcode background color")]
        public Color BackgroundColor
        {
            get { return _BackColor; }
            set { _BackColor = value; }
        }

        /// <summary>
        ///  Barcode foreground color.
        /// </summary>
        [Category("Barcode Color")]
        [Description("Barcode foreground color")]
        public Color ForegroundColor
        {
            get { return _ForeColor; }
            set { _ForeColor = value; }
        }

        /// <summary>
        ///  Encoding image format.
        /// </summary>
        [Category("Barcode Basic")]
        [Description("Encoding image format")]
        public System.Drawing.Imaging.ImageFormat ImageFormat
        {
            get { return this._Format; }
            set { this._Format = value; }
        }
        #endregion

    }
}
