namespace OnBarcode.Barcode
{
    using Trial;
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;

    /// <summary>
    /// Micro QR Code barcode generator.
    /// </summary>
    public class MicroQRCode
    {
        private string _Data;
        private bool _ProcessTilde;
        private QRCodeDataMode _DataMode;
        private MicroQRCodeVersion _Version;
        private ImageFormat _ImageFormat;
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
        private Color _BackColor;
        private Color _ForeColor;
        private TrialMessage _barcode;

        /// <summary>Default of Data</summary>
        public static string DefaultData = "MicroQRCode";
        /// <summary>Default of ProcessTilde</summary>
        public static bool DefaultProcessTilde = true;
        /// <summary>Default of DataMode</summary>
        public static QRCodeDataMode DefaultDataMode = QRCodeDataMode.Auto;
        /// <summary>Default of Version</summary>
        public static MicroQRCodeVersion DefaultVersion = MicroQRCodeVersion.M1;
        /// <summary>Default of ImageFormat</summary>
        public static ImageFormat DefaultImageFormat = ImageFormat.Png;
        /// <summary>Default of AutoResize</summary>
        public static bool DefaultAutoResize = false;
        /// <summary>Default of BarAlignment</summary>
        public static AlignmentHori DefaultBarAlignment = AlignmentHori.Center;
        /// <summary>Default of UOM</summary>
        public static UnitOfMeasure DefaultUOM = UnitOfMeasure.PIXEL;
        /// <summary>Default of X</summary>
        public static float DefaultX = 2.0f;
        /// <summary>Default of LeftMargin</summary>
        public static float DefaultLeftMargin = 0.0f;
        /// <summary>Default of RightMargin</summary>
        public static float DefaultRightMargin = 0.0f;
        /// <summary>Default of TopMargin</summary>
        public static float DefaultTopMargin = 0.0f;
        /// <summary>Default of BottomMargin</summary>
        public static float DefaultBottomMargin = 0.0f;
        /// <summary>Default of Resolution</summary>
        public static int DefaultResolution = 72;
        /// <summary>Default of Rotate</summary>
        public static Rotate DefaultRotate = Rotate.Rotate0;
        /// <summary>Default of BarcodeWidth</summary>
        public static float DefaultBarcodeWidth = 0.0f;
        /// <summary>Default of BarcodeHeight</summary>
        public static float DefaultBarcodeHeight = 0.0f;
        /// <summary>Default of BackColor</summary>
        public static Color DefaultBackColor = Color.White;
        /// <summary>Default of ForeColor</summary>
        public static Color DefaultForeColor = Color.Black;

        /// <summary>
        /// Create a Micro QR Code with the default settings.
        /// </summary>
        public MicroQRCode()
        {
            this._Data = DefaultData;
            this._ProcessTilde = DefaultProcessTilde;
            this._DataMode = DefaultDataMode;
            this._Version = DefaultVersion;
            this._ImageFormat = DefaultImageFormat;
            this._AutoResize = DefaultAutoResize;
            this._BarAlignment = DefaultBarAlignment;
            this._UOM = DefaultUOM;
            this._X = DefaultX;
            this._LeftMargin = DefaultLeftMargin;
            this._RightMargin = DefaultRightMargin;
            this._TopMargin = DefaultTopMargin;
            this._BottomMargin = DefaultBottomMargin;
            this._Resolution = DefaultResolution;
            this._Rotate = DefaultRotate;
            this._BarcodeWidth = DefaultBarcodeWidth;
            this._BarcodeHeight = DefaultBarcodeHeight;
            this._BackColor = DefaultBackColor;
            this._ForeColor = DefaultForeColor;
            this._barcode = new TrialMessage();
        }

        /// <summary>
        /// Pass every setting on to a new encoder.
        /// </summary>
        internal void ApplyEncoderSettings()
        {
            this._barcode = new TrialMessage();
            this._barcode.setType(105);
            this._barcode.setData(this._Data);
            this._barcode.setProcessTilde(this._ProcessTilde);
            this._barcode.setDataMode((int) this._DataMode);
            this._barcode.setVersion((int) this._Version);
            this._barcode.setAutoResizing(this._AutoResize);
            this._barcode.setBarAlignment((int) this._BarAlignment);
            this._barcode.setUOM(BarcodeUtils.getIntUOM(this._UOM));
            this._barcode.setBarWidth(this._X);
            this._barcode.setBarHeight(this._X);
            this._barcode.setLeftMargin(this._LeftMargin);
            this._barcode.setRightMargin(this._RightMargin);
            this._barcode.setTopMargin(this._TopMargin);
            this._barcode.setBottomMargin(this._BottomMargin);
            this._barcode.setResolution(this._Resolution);
            this._barcode.setRotate(BarcodeUtils.getIntRotate(this._Rotate));
            this._barcode.setBarcodeWidth(this._BarcodeWidth);
            this._barcode.setBarcodeHeight(this._BarcodeHeight);
            this._barcode.setForeColor(this._ForeColor);
            this._barcode.setBackgroundColor(this._BackColor);
        }

        /// <summary>
        /// Draw the barcode and get the image bytes in the ImageFormat.
        /// </summary>
        public byte[] drawBarcodeAsBytes()
        {
            try
            {
                MemoryStream output = new MemoryStream();
                this.drawBarcode(output);
                return output.ToArray();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Draw the barcode on a Graphics.
        /// </summary>
        public void drawBarcode(Graphics graphics)
        {
            this.ApplyEncoderSettings();
            this._barcode.renderBarcode(graphics);
        }

        /// <summary>
        /// Draw the barcode into a Bitmap.
        /// </summary>
        public Bitmap drawBarcode()
        {
            this.ApplyEncoderSettings();
            return this._barcode.renderBarcode();
        }

        /// <summary>
        /// Draw the barcode into a file, in the ImageFormat.
        /// </summary>
        public void drawBarcode(string filename)
        {
            using (FileStream output = File.Open(filename, FileMode.Create, FileAccess.ReadWrite))
            {
                this.drawBarcode(output);
            }
        }

        /// <summary>
        /// Draw the barcode into a stream, in the ImageFormat.
        /// </summary>
        public void drawBarcode(Stream fileStream)
        {
            this.ApplyEncoderSettings();
            this._barcode.renderBarcode(fileStream, this._ImageFormat);
        }

        /// <summary>Data to encode.</summary>
        public string Data
        {
            get
            {
                return this._Data;
            }
            set
            {
                this._Data = value;
            }
        }

        /// <summary>Whether ~ escapes in Data are processed.</summary>
        public bool ProcessTilde
        {
            get
            {
                return this._ProcessTilde;
            }
            set
            {
                this._ProcessTilde = value;
            }
        }

        /// <summary>Encodation mode.</summary>
        public QRCodeDataMode DataMode
        {
            get
            {
                return this._DataMode;
            }
            set
            {
                this._DataMode = value;
            }
        }

        /// <summary>Version with its error correction level; grown to one that holds the data.</summary>
        public MicroQRCodeVersion Version
        {
            get
            {
                return this._Version;
            }
            set
            {
                this._Version = value;
            }
        }

        /// <summary>Image format of files and streams.</summary>
        public ImageFormat ImageFormat
        {
            get
            {
                return this._ImageFormat;
            }
            set
            {
                this._ImageFormat = value;
            }
        }

        /// <summary>Whether the module size is fitted to BarcodeWidth and BarcodeHeight.</summary>
        public bool AutoResize
        {
            get
            {
                return this._AutoResize;
            }
            set
            {
                this._AutoResize = value;
            }
        }

        /// <summary>Horizontal alignment of the symbol in BarcodeWidth.</summary>
        public AlignmentHori BarAlignment
        {
            get
            {
                return this._BarAlignment;
            }
            set
            {
                this._BarAlignment = value;
            }
        }

        /// <summary>Unit of measure of sizes and margins.</summary>
        public UnitOfMeasure UOM
        {
            get
            {
                return this._UOM;
            }
            set
            {
                if (this._UOM != value)
                {
                    this.onUOMChanged(this._UOM, value);
                }
                this._UOM = value;
            }
        }

        /// <summary>Module size, in UOM.</summary>
        public float X
        {
            get
            {
                return this._X;
            }
            set
            {
                this._X = value;
            }
        }

        /// <summary>Left margin, in UOM.</summary>
        public float LeftMargin
        {
            get
            {
                return this._LeftMargin;
            }
            set
            {
                this._LeftMargin = value;
            }
        }

        /// <summary>Right margin, in UOM.</summary>
        public float RightMargin
        {
            get
            {
                return this._RightMargin;
            }
            set
            {
                this._RightMargin = value;
            }
        }

        /// <summary>Top margin, in UOM.</summary>
        public float TopMargin
        {
            get
            {
                return this._TopMargin;
            }
            set
            {
                this._TopMargin = value;
            }
        }

        /// <summary>Bottom margin, in UOM.</summary>
        public float BottomMargin
        {
            get
            {
                return this._BottomMargin;
            }
            set
            {
                this._BottomMargin = value;
            }
        }

        /// <summary>Resolution in DPI, for CM and INCH.</summary>
        public int Resolution
        {
            get
            {
                return this._Resolution;
            }
            set
            {
                this._Resolution = value;
            }
        }

        /// <summary>Rotation of the image.</summary>
        public Rotate Rotate
        {
            get
            {
                return this._Rotate;
            }
            set
            {
                this._Rotate = value;
            }
        }

        /// <summary>Width of the symbol, in UOM; 0 for the width its modules take.</summary>
        public float BarcodeWidth
        {
            get
            {
                return this._BarcodeWidth;
            }
            set
            {
                this._BarcodeWidth = value;
            }
        }

        /// <summary>Height of the symbol, in UOM; 0 for the height its modules take.</summary>
        public float BarcodeHeight
        {
            get
            {
                return this._BarcodeHeight;
            }
            set
            {
                this._BarcodeHeight = value;
            }
        }

        /// <summary>Colour of the background.</summary>
        public Color BackColor
        {
            get
            {
                return this._BackColor;
            }
            set
            {
                this._BackColor = value;
            }
        }

        /// <summary>Colour of the modules.</summary>
        public Color ForeColor
        {
            get
            {
                return this._ForeColor;
            }
            set
            {
                this._ForeColor = value;
            }
        }

        /// <summary>
        /// Width of the last generated symbol in pixels, without margins and rotation.
        /// </summary>
        public int getGeneratedImageWidthInPixel()
        {
            return this._barcode.getGeneratedBarcodeImageWidthInPixel();
        }

        /// <summary>
        /// Height of the last generated symbol in pixels, without margins and rotation.
        /// </summary>
        public int getGeneratedImageHeightInPixel()
        {
            return this._barcode.getGeneratedBarcodeImageHeightInPixel();
        }

        private void onUOMChanged(UnitOfMeasure oldUOM, UnitOfMeasure newUOM)
        {
            this._X = BarcodeUtils.getSize(oldUOM, newUOM, this._X, this._Resolution, false);
            this._LeftMargin = BarcodeUtils.getSize(oldUOM, newUOM, this._LeftMargin, this._Resolution, true);
            this._RightMargin = BarcodeUtils.getSize(oldUOM, newUOM, this._RightMargin, this._Resolution, true);
            this._TopMargin = BarcodeUtils.getSize(oldUOM, newUOM, this._TopMargin, this._Resolution, true);
            this._BottomMargin = BarcodeUtils.getSize(oldUOM, newUOM, this._BottomMargin, this._Resolution, true);
            this._BarcodeWidth = BarcodeUtils.getSize(oldUOM, newUOM, this._BarcodeWidth, this._Resolution, true);
            this._BarcodeHeight = BarcodeUtils.getSize(oldUOM, newUOM, this._BarcodeHeight, this._Resolution, true);
        }
    }
}
