/*
 * Renders a MicroPDF417 barcode on a Web Forms page as an img element whose src is a relative URL
 * carrying every barcode setting in its query string. Settings made through the designer
 * properties are kept in private fields, seeded from MicroPDF417's static defaults, and copied
 * into the wrapped MicroPDF417 object only when the control renders its attributes. That object is
 * then turned into name/value pairs by MicroPDF417WebStream.MakeHttpQueryString, whose keys are
 * the ones MicroPDF417WebStream.parseRequest reads back, so the image request can rebuild an
 * equivalent barcode. No image is drawn here; the browser fetches it from the URL.
 */
namespace OnBarcode.Barcode.ASPNET
{
    using OnBarcode.Barcode;
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Each property below only stores its value. Nothing is validated or converted when it is set,
    /// and values reach the MicroPDF417 object unchanged during AddAttributesToRender.
    /// </summary>
    [ToolboxBitmap(typeof(MicroPDF417WebForm), "logo.bmp")]
    public class MicroPDF417WebForm : WebControl
    {
        /// <summary>
        /// Text to encode; it is carried URL-encoded as the DATA query value.
        /// </summary>
        private string _data;
        private bool _processTilde;
        private PDF417DataMode _dataMode;
        private MicroPDF417Version _version;
        private bool _macro;
        private int _macroSegIndex;
        private int _macroSegCount;
        private int _macroFileIndex;
        private ImageFormat _imageFormat;
        private bool _autoResize;
        private AlignmentHori _barAlignment;
        private UnitOfMeasure _uom;
        private float _x;
        private float _xToYRatio;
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
        /// One MicroPDF417 instance reused for the control's lifetime. It mirrors the fields above
        /// only after AddAttributesToRender has run, and MakeImageUrlParams reads from it rather
        /// than from the fields.
        /// </summary>
        private MicroPDF417 _barcode;
        /// <summary>
        /// Relative URL of the page the img element requests. The query string is appended to it,
        /// and the browser resolves it against the URL of the page hosting the control.
        /// </summary>
        private string urlpath = "micro-pdf417.aspx";

        /// <summary>
        /// Passing HtmlTextWriterTag.Img makes WebControl render this control as an img element, so
        /// AddAttributesToRender can set its src. Each field copies the matching MicroPDF417 static
        /// default once, here, so later changes to those statics do not affect a control that
        /// already exists.
        /// </summary>
        public MicroPDF417WebForm() : base(HtmlTextWriterTag.Img)
        {
            this._data = MicroPDF417.DefaultData;
            this._processTilde = MicroPDF417.DefaultProcessTilde;
            this._dataMode = MicroPDF417.DefaultDataMode;
            this._version = MicroPDF417.DefaultVersion;
            this._macro = MicroPDF417.DefaultMacro;
            this._macroSegIndex = MicroPDF417.DefaultMacroSegmentIndex;
            this._macroSegCount = MicroPDF417.DefaultMacroSegmentCount;
            this._macroFileIndex = MicroPDF417.DefaultMacroFileIndex;
            this._imageFormat = MicroPDF417.DefaultImageFormat;
            this._autoResize = MicroPDF417.DefaultAutoResize;
            this._barAlignment = MicroPDF417.DefaultBarAlignment;
            this._uom = MicroPDF417.DefaultUOM;
            this._x = MicroPDF417.DefaultX;
            this._xToYRatio = MicroPDF417.DefaultXtoYRatio;
            this._leftMargin = MicroPDF417.DefaultLeftMargin;
            this._rightMargin = MicroPDF417.DefaultRightMargin;
            this._topMargin = MicroPDF417.DefaultTopMargin;
            this._bottomMargin = MicroPDF417.DefaultBottomMargin;
            this._resolution = MicroPDF417.DefaultResolution;
            this._rotate = MicroPDF417.DefaultRotate;
            this._barcodeWidth = MicroPDF417.DefaultBarcodeWidth;
            this._barcodeHeight = MicroPDF417.DefaultBarcodeHeight;
            this._foreColor = MicroPDF417.DefaultForeColor;
            this._backColor = MicroPDF417.DefaultBackColor;
            this._barcode = new MicroPDF417();
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Runs while the img tag is being written. It copies all 24 settings onto _barcode and
        /// lets the barcode apply them, and only then builds the query string, so the URL reflects
        /// the property values at render time rather than at construction. The false argument tells
        /// the writer not to HTML-encode the attribute value, because MakeImageUrlParams has
        /// already URL-encoded each value.
        /// </summary>
        protected override void AddAttributesToRender(HtmlTextWriter output)
        {
            this._barcode.Data = this._data;
            this._barcode.ProcessTilde = this._processTilde;
            this._barcode.DataMode = this._dataMode;
            this._barcode.Version = this._version;
            this._barcode.Macro = this._macro;
            this._barcode.MacroSegmentIndex = this._macroSegIndex;
            this._barcode.MacroSegmentCount = this._macroSegCount;
            this._barcode.MacroFileIndex = this._macroFileIndex;
            this._barcode.ImageFormat = this._imageFormat;
            this._barcode.AutoResize = this._autoResize;
            this._barcode.BarAlignment = this._barAlignment;
            // UOM is assigned before X, the margins and the sizes. If setting it rescales existing
            // sizes, as QRCode's UOM setter does, the values copied on the next lines replace the
            // rescaled ones.
            this._barcode.UOM = this._uom;
            this._barcode.X = this._x;
            this._barcode.XtoYRatio = this._xToYRatio;
            this._barcode.LeftMargin = this._leftMargin;
            this._barcode.RightMargin = this._rightMargin;
            this._barcode.TopMargin = this._topMargin;
            this._barcode.BottomMargin = this._bottomMargin;
            this._barcode.Resolution = this._resolution;
            this._barcode.Rotate = this._rotate;
            this._barcode.BarcodeWidth = this._barcodeWidth;
            this._barcode.BarcodeHeight = this._barcodeHeight;
            this._barcode.BackColor = this._backColor;
            this._barcode.ForeColor = this._foreColor;
            // ApplySettings runs after every field is copied and before the query string is read,
            // so whatever it does to the settings is what the URL carries.
            this._barcode.ApplySettings();
            output.AddAttribute(HtmlTextWriterAttribute.Src, this.convertURI(this.urlpath), false);
        }

        /// <summary>
        /// Appends '?' and the query only when there is one. For example, 'micro-pdf417.aspx' plus
        /// 'DATA=abc&amp;...' gives 'micro-pdf417.aspx?DATA=abc&amp;...', and an empty query leaves
        /// the base path bare with no trailing '?'.
        /// </summary>
        private string convertURI(string baseURI)
        {
            string queryString = this.MakeImageUrlParams();
            if (queryString != "")
            {
                return (baseURI + "?" + queryString);
            }
            return baseURI;
        }

        /// <summary>
        /// Joins the pairs from MakeHttpQueryString as key=value in the collection's insertion
        /// order. Values pass through HttpUtility.UrlEncode, so Data "a b&amp;c" becomes
        /// "DATA=a+b%26c" and cannot break the pair structure. Keys are written as is, since they
        /// are fixed names made of capitals and hyphens. Because it reads _barcode, a call made
        /// before the first render describes the barcode's own starting state, not this control's
        /// properties.
        /// </summary>
        public string MakeImageUrlParams()
        {
            NameValueCollection collection = MicroPDF417WebStream.MakeHttpQueryString(this._barcode);
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < collection.Count; i++)
            {
                // The separator goes before every pair except the first, so the result has no
                // leading or trailing '&'.
                if (i != 0)
                {
                    builder.Append("&");
                }
                builder.Append(collection.GetKey(i));
                builder.Append("=");
                builder.Append(HttpUtility.UrlEncode(collection.Get(i)));
            }
            return builder.ToString();
        }

        /// <summary>
        /// Adds nothing to the base behavior; settings are synced later, in AddAttributesToRender.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
        }

        protected override void RenderContents(HtmlTextWriter output)
        {
            base.RenderContents(output);
        }

        /// <summary>
        /// A change takes effect on the next render. Setting it after the control has rendered does
        /// not alter a src that has already been written.
        /// </summary>
        [Category("Barcode Basic"), Description("Barcode data value to encode")]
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

        [Category("Barcode Basic"), Description("Process tilde")]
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

        [Description("MicroPDF417 data encoding mode"), Category("Barcode Basic")]
        public PDF417DataMode DataMode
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

        [Description("MicroPDF417 data encoding mode"), Category("Barcode Basic")]
        public MicroPDF417Version Version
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

        [Description("Whether to enable macro MicroPDF417"), Category("Barcode Basic")]
        public bool Macro
        {
            get
            {
                return this._macro;
            }
            set
            {
                this._macro = value;
            }
        }

        /// <summary>
        /// The macro index and count values are copied through even when Macro is false, and they
        /// always appear in the query string.
        /// </summary>
        [Category("Barcode Basic"), Description("Macro MicroPDF417 segment index")]
        public int MacroSegmentIndex
        {
            get
            {
                return this._macroSegIndex;
            }
            set
            {
                this._macroSegIndex = value;
            }
        }

        [Category("Barcode Basic"), Description("Macro MicroPDF417 segment count")]
        public int MacroSegmentCount
        {
            get
            {
                return this._macroSegCount;
            }
            set
            {
                this._macroSegCount = value;
            }
        }

        [Category("Barcode Basic"), Description("Macro MicroPDF417 file index")]
        public int MacroFileIndex
        {
            get
            {
                return this._macroFileIndex;
            }
            set
            {
                this._macroFileIndex = value;
            }
        }

        [Category("Barcode Basic"), Description("Encoding image format")]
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

        [Category("Barcode Size"), Description("Auto resize barcode image")]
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

        [Description("Barcode horizontal alignment in the image"), Category("Barcode Size")]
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
        /// Changing UOM here does not convert X, the margins or the sizes. They are handed to
        /// MicroPDF417 as plain numbers, together with this unit.
        /// </summary>
        [Category("Barcode Size"), Description("Unit of measure for all size related settings")]
        public UnitOfMeasure UOM
        {
            get
            {
                return this._uom;
            }
            set
            {
                this._uom = value;
            }
        }

        [Category("Barcode Size"), Description("Barcode module width")]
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

        [Category("Barcode Size"), Description("Barcode module width vs module height")]
        public float XtoYRatio
        {
            get
            {
                return this._xToYRatio;
            }
            set
            {
                this._xToYRatio = value;
            }
        }

        [Category("Barcode Size"), Description("Barcode image left margin")]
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

        [Description("Barcode image right margin"), Category("Barcode Size")]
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

        [Category("Barcode Size"), Description("Barcode image top margin")]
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

        [Category("Barcode Size"), Description("Barcode image bottom margin")]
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

        [Category("Barcode Size"), Description("Barcode image resolution in dpi")]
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

        [Description("Barcode image orientation"), Category("Barcode Size")]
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

        [Description("Barcode image width"), Category("Barcode Size")]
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

        [Category("Barcode Size"), Description("Barcode image height")]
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

        /// <summary>
        /// Only red, green and blue travel in the URL, as six hex digits, so Color.White is sent as
        /// FFFFFF; the alpha channel is not sent.
        /// </summary>
        [Description("Barcode background color"), Category("Barcode Color")]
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

        /// <summary>
        /// Uses the same six-digit encoding as BackColor, so a color with R=0, G=128 and B=255 is
        /// sent as 0080FF.
        /// </summary>
        [Category("Barcode Color"), Description("Barcode foreground color")]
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
    }
}
