/*
 * Holds every setting for one QR Code symbol and draws it through a TrialMessage encoder to a
 * Graphics surface, a new Bitmap, a file, a stream or a byte array. Properties only store values,
 * except UOM, which rescales the stored sizes when the unit changes. Each draw call first runs
 * ApplyEncoderSettings, which builds a fresh TrialMessage and copies the current settings into it,
 * so settings changed between draws take effect on the next draw. The generated-size getters read
 * from whichever TrialMessage the last draw left behind.
 */
namespace OnBarcode.Barcode
{
    using Trial;
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;

    public class QRCode
    {
        private string _data;
        private bool _processTilde;
        private QRCodeDataMode _dataMode;
        private QRCodeECL _ecl;
        private int _eci;
        private FNC1 _fnc1;
        private int _applicationIndicator;
        private bool _structuredAppend;
        private int _symbolCount;
        private int _symbolIndex;
        private int _parity;
        private QRCodeVersion _version;
        private ImageFormat _imageFormat;
        private bool _autoResize;
        private AlignmentHori _barAlignment;
        private UnitOfMeasure _uom;
        private float _x;
        private float _leftMargin;
        private float _rightMargin;
        private float _topMargin;
        private float _bottomMargin;
        private int _resolution;
        private Rotate _rotate;
        private float _barcodeWidth;
        private float _barcodeHeight;
        private Color _backColor;
        private Color _foreColor;
        /// <summary>
        /// The encoder used by the most recent draw, replaced on every ApplyEncoderSettings call.
        /// Until the first draw it is the constructor's instance, which has had no settings
        /// applied.
        /// </summary>
        private TrialMessage _barcode;
        /// <summary>
        /// The Default fields are public, mutable statics read only by the constructor. Changing
        /// one affects QRCode objects created afterwards, not existing ones.
        /// </summary>
        public static string DefaultData = "QRCode";
        public static bool DefaultProcessTilde = true;
        public static QRCodeDataMode DefaultDataMode = QRCodeDataMode.Auto;
        public static QRCodeECL DefaultECL = QRCodeECL.L;
        public static int DefaultECI = 3;
        public static FNC1 DefaultFNC1 = FNC1.FNC1_NONE;
        public static int DefaultApplicationIndicator = 0;
        public static bool DefaultStructuredAppend = false;
        public static int DefaultSymbolCount = 0;
        public static int DefaultSymbolIndex = 0;
        public static int DefaultParity = 0;
        public static QRCodeVersion DefaultVersion = QRCodeVersion.V1;
        public static ImageFormat DefaultImageFormat = ImageFormat.Png;
        public static bool DefaultAutoResize = false;
        public static AlignmentHori DefaultBarAlignment = AlignmentHori.Center;
        public static UnitOfMeasure DefaultUOM = UnitOfMeasure.PIXEL;
        public static float DefaultX = 2.0f;
        public static float DefaultLeftMargin = 0.0f;
        public static float DefaultRightMargin = 0.0f;
        public static float DefaultTopMargin = 0.0f;
        public static float DefaultBottomMargin = 0.0f;
        public static int DefaultResolution = 72;
        public static Rotate DefaultRotate = Rotate.Rotate0;
        public static float DefaultBarcodeWidth = 0.0f;
        public static float DefaultBarcodeHeight = 0.0f;
        public static Color DefaultForeColor = Color.Black;
        public static Color DefaultBackColor = Color.White;

        /// <summary>
        /// Copies each static default into its field with no conversion, so a new instance starts
        /// in DefaultUOM with its sizes taken as given in that unit.
        /// </summary>
        public QRCode()
        {
            this._data = DefaultData;
            this._processTilde = DefaultProcessTilde;
            this._dataMode = DefaultDataMode;
            this._ecl = DefaultECL;
            this._eci = DefaultECI;
            this._fnc1 = DefaultFNC1;
            this._applicationIndicator = DefaultApplicationIndicator;
            this._structuredAppend = DefaultStructuredAppend;
            this._symbolCount = DefaultSymbolCount;
            this._symbolIndex = DefaultSymbolIndex;
            this._parity = DefaultParity;
            this._version = DefaultVersion;
            this._imageFormat = DefaultImageFormat;
            this._autoResize = DefaultAutoResize;
            this._barAlignment = DefaultBarAlignment;
            this._uom = DefaultUOM;
            this._x = DefaultX;
            this._leftMargin = DefaultLeftMargin;
            this._rightMargin = DefaultRightMargin;
            this._topMargin = DefaultTopMargin;
            this._bottomMargin = DefaultBottomMargin;
            this._resolution = DefaultResolution;
            this._rotate = DefaultRotate;
            this._barcodeWidth = DefaultBarcodeWidth;
            this._barcodeHeight = DefaultBarcodeHeight;
            this._foreColor = DefaultForeColor;
            this._backColor = DefaultBackColor;
            this._barcode = new TrialMessage();
        }

        /// <summary>
        /// Rebuilds the encoder from scratch rather than updating the existing one, so no setting
        /// from an earlier draw can carry over. Enums are passed as their integer values, except
        /// UOM and Rotate, which go through BarcodeUtils mappings. _imageFormat is not passed here;
        /// only the Stream overload of drawBarcode hands it to the encoder.
        /// </summary>
        internal void ApplyEncoderSettings()
        {
            this._barcode = new TrialMessage();
            this._barcode.setType(Inner.IBarcode.QRCODE);
            this._barcode.setData(this._data);
            this._barcode.setProcessTilde(this._processTilde);
            this._barcode.setDataMode((int) this._dataMode);
            this._barcode.setEcl((int) this._ecl);
            this._barcode.setEci(this._eci);
            this._barcode.setFnc1Mode((int) this._fnc1);
            this._barcode.setApplicationIndicator(this._applicationIndicator);
            this._barcode.setStructuredAppend(this._structuredAppend);
            this._barcode.setSymbolCount(this._symbolCount);
            this._barcode.setSymbolIndex(this._symbolIndex);
            this._barcode.setParity(this._parity);
            this._barcode.setVersion((int) this._version);
            this._barcode.setAutoResizing(this._autoResize);
            this._barcode.setBarAlignment((int) this._barAlignment);
            this._barcode.setUOM(BarcodeUtils.getIntUOM(this._uom));
            // The same X is passed as bar width and bar height, so the encoder gets equal module
            // width and height; with the defaults, both are 2 in PIXEL units.
            this._barcode.setBarWidth(this._x);
            this._barcode.setBarHeight(this._x);
            this._barcode.setLeftMargin(this._leftMargin);
            this._barcode.setRightMargin(this._rightMargin);
            this._barcode.setTopMargin(this._topMargin);
            this._barcode.setBottomMargin(this._bottomMargin);
            this._barcode.setResolution(this._resolution);
            this._barcode.setRotate(BarcodeUtils.getIntRotate(this._rotate));
            this._barcode.setBarcodeWidth(this._barcodeWidth);
            this._barcode.setBarcodeHeight(this._barcodeHeight);
            this._barcode.setForeColor(this._foreColor);
            this._barcode.setBackgroundColor(this._backColor);
        }

        /// <summary>
        /// Draws through the Stream overload into memory and returns the bytes in the format set by
        /// ImageFormat. Any exception from encoding or drawing is swallowed and null is returned,
        /// so callers must check for null; the cause is not reported.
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
        /// Draws onto a surface the caller supplies and keeps. ImageFormat plays no part on this
        /// path.
        /// </summary>
        public void drawBarcode(Graphics graphics)
        {
            this.ApplyEncoderSettings();
            this._barcode.renderBarcode(graphics);
        }

        /// <summary>
        /// Returns the Bitmap produced by the encoder. ImageFormat plays no part here, because no
        /// bytes are encoded on this path.
        /// </summary>
        public Bitmap drawBarcode()
        {
            this.ApplyEncoderSettings();
            return this._barcode.renderBarcode();
        }

        /// <summary>
        /// FileMode.Create makes a new file or truncates an existing one. The using block closes
        /// the file even if drawing throws, but a partly written file is left in place.
        /// </summary>
        public void drawBarcode(string filename)
        {
            using (FileStream output = File.Open(filename, FileMode.Create, FileAccess.ReadWrite))
            {
                this.drawBarcode(output);
            }
        }

        /// <summary>
        /// The only draw path that passes _imageFormat, so the bytes written follow ImageFormat.
        /// The stream belongs to the caller and this method does not dispose it.
        /// </summary>
        public void drawBarcode(Stream fileStream)
        {
            this.ApplyEncoderSettings();
            this._barcode.renderBarcode(fileStream, this._imageFormat);
        }

        public string Data
        {
            get
            {
                return this._data;
            }
            set
            {
                this._data = value;
            }
        }

        public bool ProcessTilde
        {
            get
            {
                return this._processTilde;
            }
            set
            {
                this._processTilde = value;
            }
        }

        public QRCodeDataMode DataMode
        {
            get
            {
                return this._dataMode;
            }
            set
            {
                this._dataMode = value;
            }
        }

        public QRCodeECL ECL
        {
            get
            {
                return this._ecl;
            }
            set
            {
                this._ecl = value;
            }
        }

        public int ECI
        {
            get
            {
                return this._eci;
            }
            set
            {
                this._eci = value;
            }
        }

        public FNC1 FNC1
        {
            get
            {
                return this._fnc1;
            }
            set
            {
                this._fnc1 = value;
            }
        }

        public int ApplicationIndicator
        {
            get
            {
                return this._applicationIndicator;
            }
            set
            {
                this._applicationIndicator = value;
            }
        }

        /// <summary>
        /// StructuredAppend, SymbolCount, SymbolIndex and Parity are stored and passed to the
        /// encoder unchanged; the count, index and parity are passed even when StructuredAppend is
        /// false.
        /// </summary>
        public bool StructuredAppend
        {
            get
            {
                return this._structuredAppend;
            }
            set
            {
                this._structuredAppend = value;
            }
        }

        public int SymbolCount
        {
            get
            {
                return this._symbolCount;
            }
            set
            {
                this._symbolCount = value;
            }
        }

        public int SymbolIndex
        {
            get
            {
                return this._symbolIndex;
            }
            set
            {
                this._symbolIndex = value;
            }
        }

        public int Parity
        {
            get
            {
                return this._parity;
            }
            set
            {
                this._parity = value;
            }
        }

        public QRCodeVersion Version
        {
            get
            {
                return this._version;
            }
            set
            {
                this._version = value;
            }
        }

        public ImageFormat ImageFormat
        {
            get
            {
                return this._imageFormat;
            }
            set
            {
                this._imageFormat = value;
            }
        }

        public bool AutoResize
        {
            get
            {
                return this._autoResize;
            }
            set
            {
                this._autoResize = value;
            }
        }

        public AlignmentHori BarAlignment
        {
            get
            {
                return this._barAlignment;
            }
            set
            {
                this._barAlignment = value;
            }
        }

        /// <summary>
        /// Changing the unit rescales X, the four margins, BarcodeWidth and BarcodeHeight into the
        /// new unit before the new unit is stored, and setting the same unit does nothing. The
        /// conversion uses the current Resolution, so set Resolution before UOM when both change.
        /// For example, switching away from PIXEL at 72 dpi converts using 72 even if Resolution is
        /// set to 300 right after.
        /// </summary>
        public UnitOfMeasure UOM
        {
            get
            {
                return this._uom;
            }
            set
            {
                if (this._uom != value)
                {
                    this.onUOMChanged(this._uom, value);
                }
                this._uom = value;
            }
        }

        public float X
        {
            get
            {
                return this._x;
            }
            set
            {
                this._x = value;
            }
        }

        public float LeftMargin
        {
            get
            {
                return this._leftMargin;
            }
            set
            {
                this._leftMargin = value;
            }
        }

        public float RightMargin
        {
            get
            {
                return this._rightMargin;
            }
            set
            {
                this._rightMargin = value;
            }
        }

        public float TopMargin
        {
            get
            {
                return this._topMargin;
            }
            set
            {
                this._topMargin = value;
            }
        }

        public float BottomMargin
        {
            get
            {
                return this._bottomMargin;
            }
            set
            {
                this._bottomMargin = value;
            }
        }

        /// <summary>
        /// Setting Resolution converts nothing: stored sizes keep their numbers. It only affects
        /// later UOM conversions and the value handed to the encoder.
        /// </summary>
        public int Resolution
        {
            get
            {
                return this._resolution;
            }
            set
            {
                this._resolution = value;
            }
        }

        public Rotate Rotate
        {
            get
            {
                return this._rotate;
            }
            set
            {
                this._rotate = value;
            }
        }

        public float BarcodeWidth
        {
            get
            {
                return this._barcodeWidth;
            }
            set
            {
                this._barcodeWidth = value;
            }
        }

        public float BarcodeHeight
        {
            get
            {
                return this._barcodeHeight;
            }
            set
            {
                this._barcodeHeight = value;
            }
        }

        public Color BackColor
        {
            get
            {
                return this._backColor;
            }
            set
            {
                this._backColor = value;
            }
        }

        public Color ForeColor
        {
            get
            {
                return this._foreColor;
            }
            set
            {
                this._foreColor = value;
            }
        }

        /// <summary>
        /// Reports the width from the last draw's encoder, so call it after a drawBarcode call.
        /// Before any draw it reads the constructor's unconfigured TrialMessage, and after settings
        /// change it still reflects the previous draw.
        /// </summary>
        public int getGeneratedImageWidthInPixel()
        {
            return this._barcode.getGeneratedBarcodeImageWidthInPixel();
        }

        /// <summary>
        /// Follows the same rule as the width getter and reflects only the most recent draw.
        /// </summary>
        public int getGeneratedImageHeightInPixel()
        {
            return this._barcode.getGeneratedBarcodeImageHeightInPixel();
        }

        /// <summary>
        /// Converts the seven stored sizes from oldUOM to newUOM using the current resolution,
        /// replacing each value in place. X goes through getSize with false as the last argument,
        /// while the margins and image sizes pass true. Colors, counts and Resolution keep their
        /// values.
        /// </summary>
        private void onUOMChanged(UnitOfMeasure oldUOM, UnitOfMeasure newUOM)
        {
            this._x = BarcodeUtils.getSize(oldUOM, newUOM, this._x, this._resolution, false);
            this._leftMargin = BarcodeUtils.getSize(oldUOM, newUOM, this._leftMargin, this._resolution, true);
            this._rightMargin = BarcodeUtils.getSize(oldUOM, newUOM, this._rightMargin, this._resolution, true);
            this._topMargin = BarcodeUtils.getSize(oldUOM, newUOM, this._topMargin, this._resolution, true);
            this._bottomMargin = BarcodeUtils.getSize(oldUOM, newUOM, this._bottomMargin, this._resolution, true);
            this._barcodeWidth = BarcodeUtils.getSize(oldUOM, newUOM, this._barcodeWidth, this._resolution, true);
            this._barcodeHeight = BarcodeUtils.getSize(oldUOM, newUOM, this._barcodeHeight, this._resolution, true);
        }
    }
}
