namespace OnBarcode.Barcode
{
    using Trial;
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;

    /// <summary>
    /// Linear (1D) barcode generator.
    /// </summary>
    public class Linear
    {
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
        private TrialMessage _barcode;

        /// <summary>Default of Type</summary>
        public static BarcodeType DefaultType = BarcodeType.CODE128;
        /// <summary>Default of Data</summary>
        public static string DefaultData = "0123456789";
        /// <summary>Default of AddCheckSum</summary>
        public static bool DefaultAddCheckSum = false;
        /// <summary>Default of AutoResize</summary>
        public static bool DefaultAutoResize = false;
        /// <summary>Default of BarAlignment</summary>
        public static AlignmentHori DefaultBarAlignment = AlignmentHori.Center;
        /// <summary>Default of UOM</summary>
        public static UnitOfMeasure DefaultUOM = UnitOfMeasure.PIXEL;
        /// <summary>Default of X</summary>
        public static float DefaultX = 1.0f;
        /// <summary>Default of Y</summary>
        public static float DefaultY = 60.0f;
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
        /// <summary>Default of ForeColor</summary>
        public static Color DefaultForeColor = Color.Black;
        /// <summary>Default of BackColor</summary>
        public static Color DefaultBackColor = Color.White;
        /// <summary>Default of TopTextFont</summary>
        public static Font DefaultTopTextFont = new Font("Arial", 10, FontStyle.Regular);
        /// <summary>Default of TopTextColor</summary>
        public static Color DefaultTopTextColor = Color.Black;
        /// <summary>Default of ShowText</summary>
        public static bool DefaultShowText = true;
        /// <summary>Default of ShowCheckSumChar</summary>
        public static bool DefaultShowCheckSumChar = true;
        /// <summary>Default of TextFont</summary>
        public static Font DefaultTextFont = new Font("Arial", 9, FontStyle.Regular);
        /// <summary>Default of TextMargin</summary>
        public static float DefaultTextMargin = 6.0f;
        /// <summary>Default of TextColor</summary>
        public static Color DefaultTextColor = Color.Black;
        /// <summary>Default of Format</summary>
        public static ImageFormat DefaultImageFormat = ImageFormat.Png;
        /// <summary>Default of SupData</summary>
        public static string DefaultSupData = "";
        /// <summary>Default of SupHeight</summary>
        public static float DefaultSupHeight = 0.8f;
        /// <summary>Default of SupSpace</summary>
        public static float DefaultSupSpace = 15.0f;
        /// <summary>Default of UPCENumber</summary>
        public static int DefaultUPCENumber = 0;
        /// <summary>Default of I</summary>
        public static float DefaultI = 1.0f;
        /// <summary>Default of N</summary>
        public static float DefaultN = 2.0f;
        /// <summary>Default of ShowStartStopInText</summary>
        public static bool DefaultShowStartStopInText = true;
        /// <summary>Default of BearerBarHori</summary>
        public static float DefaultBearerBarHori = 1.0f;
        /// <summary>Default of BearerBarVert</summary>
        public static float DefaultBearerBarVert = 1.0f;
        /// <summary>Default of ProcessTilde</summary>
        public static bool DefaultProcessTilde = false;
        /// <summary>Default of FNC1</summary>
        public static FNC1 DefaultFNC1 = FNC1.FNC1_NONE;
        /// <summary>Default of ApplicationIndicator</summary>
        public static int DefaultApplicationIndicator = 0;
        /// <summary>Default of CodabarStartChar</summary>
        public static CodabarStartStopChar DefaultCodabarStartChar = CodabarStartStopChar.A;
        /// <summary>Default of CodabarStopChar</summary>
        public static CodabarStartStopChar DefaultCodabarStopChar = CodabarStartStopChar.A;
        /// <summary>Default of ShortTallRatio</summary>
        public static float DefaultShortTallRatio = 0.4f;
        /// <summary>Default of CompositeSymbol</summary>
        public static bool DefaultCompositeSymbol = false;
        /// <summary>Default of SegmentWidth</summary>
        public static int DefaultSegmentWidth = 4;

        /// <summary>
        /// Create a linear barcode with the default settings.
        /// </summary>
        public Linear()
        {
            this._Type = DefaultType;
            this._Data = DefaultData;
            this._AddCheckSum = DefaultAddCheckSum;
            this._AutoResize = DefaultAutoResize;
            this._BarAlignment = DefaultBarAlignment;
            this._UOM = DefaultUOM;
            this._X = DefaultX;
            this._Y = DefaultY;
            this._LeftMargin = DefaultLeftMargin;
            this._RightMargin = DefaultRightMargin;
            this._TopMargin = DefaultTopMargin;
            this._BottomMargin = DefaultBottomMargin;
            this._Resolution = DefaultResolution;
            this._Rotate = DefaultRotate;
            this._BarcodeWidth = DefaultBarcodeWidth;
            this._BarcodeHeight = DefaultBarcodeHeight;
            this._ForeColor = DefaultForeColor;
            this._BackColor = DefaultBackColor;
            this._TopTextFont = DefaultTopTextFont;
            this._TopTextColor = DefaultTopTextColor;
            this._ShowText = DefaultShowText;
            this._ShowCheckSumChar = DefaultShowCheckSumChar;
            this._TextFont = DefaultTextFont;
            this._TextMargin = DefaultTextMargin;
            this._TextColor = DefaultTextColor;
            this._Format = DefaultImageFormat;
            this._SupData = DefaultSupData;
            this._SupHeight = DefaultSupHeight;
            this._SupSpace = DefaultSupSpace;
            this._UPCENumber = DefaultUPCENumber;
            this._I = DefaultI;
            this._N = DefaultN;
            this._ShowStartStopInText = DefaultShowStartStopInText;
            this._BearerBarHori = DefaultBearerBarHori;
            this._BearerBarVert = DefaultBearerBarVert;
            this._ProcessTilde = DefaultProcessTilde;
            this._FNC1 = DefaultFNC1;
            this._ApplicationIndicator = DefaultApplicationIndicator;
            this._CodabarStartChar = DefaultCodabarStartChar;
            this._CodabarStopChar = DefaultCodabarStopChar;
            this._ShortTallRatio = DefaultShortTallRatio;
            this._CompositeSymbol = DefaultCompositeSymbol;
            this._SegmentWidth = DefaultSegmentWidth;
            this._barcode = new TrialMessage();
        }

        /// <summary>
        /// Pass every setting on to a new encoder.
        /// </summary>
        internal void ApplyEncoderSettings()
        {
            this._barcode = new TrialMessage();
            this._barcode.setType((int) this._Type);
            // UPC-E takes its number system as the digit before the data
            bool upce = this._Type == BarcodeType.UPCE || this._Type == BarcodeType.UPCE_2 || this._Type == BarcodeType.UPCE_5;
            this._barcode.setData(upce ? this._UPCENumber + this._Data : this._Data);
            this._barcode.setSData(this._SupData);
            this._barcode.setAddCheckSum(this._AddCheckSum);
            this._barcode.setAutoResizing(this._AutoResize);
            this._barcode.setBarAlignment((int) this._BarAlignment);
            this._barcode.setUOM(BarcodeUtils.getIntUOM(this._UOM));
            this._barcode.setBarWidth(this._X);
            this._barcode.setBarHeight(this._Y);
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
            this._barcode.setTopTextFont(this._TopTextFont);
            this._barcode.setTopTextColor(this._TopTextColor);
            this._barcode.setShowText(this._ShowText);
            this._barcode.setShowCheckSumChar(this._ShowCheckSumChar);
            this._barcode.setTextFont(this._TextFont);
            this._barcode.setTextMargin(this._TextMargin);
            this._barcode.setTextColor(this._TextColor);
            this._barcode.setSupHeight(this._SupHeight);
            this._barcode.setSupSpace(this._SupSpace);
            this._barcode.setI(this._I);
            this._barcode.setN(this._N);
            this._barcode.setShowStartStopInText(this._ShowStartStopInText);
            this._barcode.setBearerBarHori(this._BearerBarHori);
            this._barcode.setBearerBarVert(this._BearerBarVert);
            this._barcode.setProcessTilde(this._ProcessTilde);
            this._barcode.setFnc1Mode((int) this._FNC1);
            this._barcode.setApplicationIndicator(this._ApplicationIndicator);
            this._barcode.setStartChar((char) ('A' + (int) this._CodabarStartChar));
            this._barcode.setStopChar((char) ('A' + (int) this._CodabarStopChar));
            this._barcode.setShortTallRatio(this._ShortTallRatio);
            this._barcode.setCompositeSymbol(this._CompositeSymbol);
            this._barcode.setSegmentWidth(this._SegmentWidth);
            this._barcode.setExceptionMode((int) ExceptionMode.ShowErrorImage);
            this._barcode.setExceptionMessage("Invalid Barcode Settings");
            this._barcode.setExceptionPosition(0);
        }

        /// <summary>
        /// Draw the barcode and get the image bytes in the Format.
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
        /// Draw the barcode into a file, in the Format.
        /// </summary>
        public void drawBarcode(string filename)
        {
            using (FileStream output = File.Open(filename, FileMode.Create, FileAccess.ReadWrite))
            {
                this.drawBarcode(output);
            }
        }

        /// <summary>
        /// Draw the barcode into a stream, in the Format.
        /// </summary>
        public void drawBarcode(Stream fileStream)
        {
            this.ApplyEncoderSettings();
            this._barcode.renderBarcode(fileStream, this._Format);
        }

        /// <summary>Barcode symbology type.</summary>
        public BarcodeType Type
        {
            get
            {
                return this._Type;
            }
            set
            {
                this._Type = value;
            }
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

        /// <summary>Whether to add the optional check character.</summary>
        public bool AddCheckSum
        {
            get
            {
                return this._AddCheckSum;
            }
            set
            {
                this._AddCheckSum = value;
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

        /// <summary>Narrow module width, in UOM.</summary>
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

        /// <summary>Bar height, in UOM.</summary>
        public float Y
        {
            get
            {
                return this._Y;
            }
            set
            {
                this._Y = value;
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

        /// <summary>Height of the symbol, in UOM; 0 for the height its bars take.</summary>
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

        /// <summary>Colour of the bars.</summary>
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

        /// <summary>Font of the top text of ISBN and ISSN.</summary>
        public Font TopTextFont
        {
            get
            {
                return this._TopTextFont;
            }
            set
            {
                this._TopTextFont = value;
            }
        }

        /// <summary>Colour of the top text of ISBN and ISSN.</summary>
        public Color TopTextColor
        {
            get
            {
                return this._TopTextColor;
            }
            set
            {
                this._TopTextColor = value;
            }
        }

        /// <summary>Whether the human readable text is shown.</summary>
        public bool ShowText
        {
            get
            {
                return this._ShowText;
            }
            set
            {
                this._ShowText = value;
            }
        }

        /// <summary>Whether the check character is shown in the text.</summary>
        public bool ShowCheckSumChar
        {
            get
            {
                return this._ShowCheckSumChar;
            }
            set
            {
                this._ShowCheckSumChar = value;
            }
        }

        /// <summary>Font of the human readable text.</summary>
        public Font TextFont
        {
            get
            {
                return this._TextFont;
            }
            set
            {
                this._TextFont = value;
            }
        }

        /// <summary>Space between the bars and the text, in UOM.</summary>
        public float TextMargin
        {
            get
            {
                return this._TextMargin;
            }
            set
            {
                this._TextMargin = value;
            }
        }

        /// <summary>Colour of the human readable text.</summary>
        public Color TextColor
        {
            get
            {
                return this._TextColor;
            }
            set
            {
                this._TextColor = value;
            }
        }

        /// <summary>Image format of files and streams.</summary>
        public ImageFormat Format
        {
            get
            {
                return this._Format;
            }
            set
            {
                this._Format = value;
            }
        }

        /// <summary>Add-on data of UPC/EAN symbols: 2 or 5 digits.</summary>
        public string SupData
        {
            get
            {
                return this._SupData;
            }
            set
            {
                this._SupData = value;
            }
        }

        /// <summary>Add-on bar height, relative to the main bars.</summary>
        public float SupHeight
        {
            get
            {
                return this._SupHeight;
            }
            set
            {
                this._SupHeight = value;
            }
        }

        /// <summary>Space between the main symbol and its add-on, in UOM.</summary>
        public float SupSpace
        {
            get
            {
                return this._SupSpace;
            }
            set
            {
                this._SupSpace = value;
            }
        }

        /// <summary>Number system of UPC-E: 0 or 1.</summary>
        public int UPCENumber
        {
            get
            {
                return this._UPCENumber;
            }
            set
            {
                this._UPCENumber = value;
            }
        }

        /// <summary>Inter-character gap, relative to the narrow module.</summary>
        public float I
        {
            get
            {
                return this._I;
            }
            set
            {
                this._I = value;
            }
        }

        /// <summary>Wide to narrow ratio, 2 to 3.</summary>
        public float N
        {
            get
            {
                return this._N;
            }
            set
            {
                this._N = value;
            }
        }

        /// <summary>Whether the start and stop characters are shown in the text.</summary>
        public bool ShowStartStopInText
        {
            get
            {
                return this._ShowStartStopInText;
            }
            set
            {
                this._ShowStartStopInText = value;
            }
        }

        /// <summary>Thickness of the horizontal bearer bars, in UOM.</summary>
        public float BearerBarHori
        {
            get
            {
                return this._BearerBarHori;
            }
            set
            {
                this._BearerBarHori = value;
            }
        }

        /// <summary>Thickness of the vertical bearer bars, in UOM.</summary>
        public float BearerBarVert
        {
            get
            {
                return this._BearerBarVert;
            }
            set
            {
                this._BearerBarVert = value;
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

        /// <summary>FNC1 mode.</summary>
        public FNC1 FNC1
        {
            get
            {
                return this._FNC1;
            }
            set
            {
                this._FNC1 = value;
            }
        }

        /// <summary>Application indicator of FNC1 in the second position.</summary>
        public int ApplicationIndicator
        {
            get
            {
                return this._ApplicationIndicator;
            }
            set
            {
                this._ApplicationIndicator = value;
            }
        }

        /// <summary>Codabar start character.</summary>
        public CodabarStartStopChar CodabarStartChar
        {
            get
            {
                return this._CodabarStartChar;
            }
            set
            {
                this._CodabarStartChar = value;
            }
        }

        /// <summary>Codabar stop character.</summary>
        public CodabarStartStopChar CodabarStopChar
        {
            get
            {
                return this._CodabarStopChar;
            }
            set
            {
                this._CodabarStopChar = value;
            }
        }

        /// <summary>Short to tall bar ratio of POSTNET and PLANET.</summary>
        public float ShortTallRatio
        {
            get
            {
                return this._ShortTallRatio;
            }
            set
            {
                this._ShortTallRatio = value;
            }
        }

        /// <summary>Whether SupData makes a composite symbol.</summary>
        public bool CompositeSymbol
        {
            get
            {
                return this._CompositeSymbol;
            }
            set
            {
                this._CompositeSymbol = value;
            }
        }

        /// <summary>Segments a row of a stacked GS1 DataBar symbol.</summary>
        public int SegmentWidth
        {
            get
            {
                return this._SegmentWidth;
            }
            set
            {
                this._SegmentWidth = value;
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
            this._Y = BarcodeUtils.getSize(oldUOM, newUOM, this._Y, this._Resolution, true);
            this._LeftMargin = BarcodeUtils.getSize(oldUOM, newUOM, this._LeftMargin, this._Resolution, true);
            this._RightMargin = BarcodeUtils.getSize(oldUOM, newUOM, this._RightMargin, this._Resolution, true);
            this._TopMargin = BarcodeUtils.getSize(oldUOM, newUOM, this._TopMargin, this._Resolution, true);
            this._BottomMargin = BarcodeUtils.getSize(oldUOM, newUOM, this._BottomMargin, this._Resolution, true);
            this._BarcodeWidth = BarcodeUtils.getSize(oldUOM, newUOM, this._BarcodeWidth, this._Resolution, true);
            this._BarcodeHeight = BarcodeUtils.getSize(oldUOM, newUOM, this._BarcodeHeight, this._Resolution, true);
            this._TextMargin = BarcodeUtils.getSize(oldUOM, newUOM, this._TextMargin, this._Resolution, true);
            this._SupSpace = BarcodeUtils.getSize(oldUOM, newUOM, this._SupSpace, this._Resolution, true);
            this._BearerBarHori = BarcodeUtils.getSize(oldUOM, newUOM, this._BearerBarHori, this._Resolution, true);
            this._BearerBarVert = BarcodeUtils.getSize(oldUOM, newUOM, this._BearerBarVert, this._Resolution, true);
        }
    }
}
