using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Text;

namespace OnBarcode.Barcode.ASPNET
{
	/// <summary>
	/// Web control that renders a linear barcode as an image tag.
	/// </summary>
	[ToolboxBitmap(typeof(OnBarcode.Barcode.ASPNET.LinearWebForm), "logo.bmp")]
	public class LinearWebForm : System.Web.UI.WebControls.WebControl

	{
		//Initialization
        private BarcodeType _type = Linear.DefaultType;
        /// <summary>
        /// Settings live in plain fields, not ViewState. Values set from code-behind hold for the
        /// current request only, while values in markup are applied again on each request.
        /// </summary>
        private System.String _Data = Linear.DefaultData;
        private System.Boolean _AddCheckSum = Linear.DefaultAddCheckSum;
        private System.Boolean _AutoResize = Linear.DefaultAutoResize;
        private AlignmentHori _BarAlignment = Linear.DefaultBarAlignment;

        private UnitOfMeasure _UOM = Linear.DefaultUOM;

        private System.Single _X = Linear.DefaultX;
        private System.Single _Y = Linear.DefaultY;
        private System.Single _LeftMargin = Linear.DefaultLeftMargin;
        private System.Single _RightMargin = Linear.DefaultRightMargin;
        private System.Single _TopMargin = Linear.DefaultTopMargin;
        private System.Single _BottomMargin = Linear.DefaultBottomMargin;
        private System.Int32 _Resolution = Linear.DefaultResolution;

        private Rotate _Rotate = Linear.DefaultRotate;
        private System.Single _Width = Linear.DefaultBarcodeWidth;
        private System.Single _Height = Linear.DefaultBarcodeHeight;

        private Color _BackColor = Linear.DefaultBackColor;
        private Color _ForeColor = Linear.DefaultForeColor;
        private Font _TopTextFont = Linear.DefaultTopTextFont;

        private Color _TopTextColor = Linear.DefaultTopTextColor;
        private System.Boolean _ShowText = Linear.DefaultShowText;
        private System.Boolean _ShowCheckSumChar = Linear.DefaultShowCheckSumChar;
        private Font _TextFont = Linear.DefaultTextFont;

        private System.Single _TextMargin = Linear.DefaultTextMargin;
        private Color _TextColor = Linear.DefaultTextColor;

        private ImageFormat _format = Linear.DefaultImageFormat;
        private System.String _SupData = Linear.DefaultSupData;
        private System.Single _SupHeight = Linear.DefaultSupHeight;

		private float _SupSpace = Linear.DefaultSupSpace;
		private int _UPCENumber = Linear.DefaultUPCENumber;
		private float _I = Linear.DefaultI;
		private float _N = Linear.DefaultN;
		private bool _ShowStartStopInText = Linear.DefaultShowStartStopInText;
		private float _BearerBarHori = Linear.DefaultBearerBarHori;

		private float _BearerBarVert = Linear.DefaultBearerBarVert;
        private System.Boolean _ProcessTilde = Linear.DefaultProcessTilde;

		private FNC1 _FNC1 = Linear.DefaultFNC1;
		private int _ApplicationIndicator = Linear.DefaultApplicationIndicator;

		private CodabarStartStopChar _StartCodabarChar = Linear.DefaultCodabarStartChar;
		private CodabarStartStopChar _StopCodabarChar = Linear.DefaultCodabarStopChar;
		private float _ShortTallRatio = Linear.DefaultShortTallRatio;

        private System.Boolean _CompositeSymbol = Linear.DefaultCompositeSymbol;
        private System.Int32 _SegmentWidth = Linear.DefaultSegmentWidth;

        /// <summary>
        /// One generator per control, refilled from the fields on every render. MakeImageUrlParams
        /// reads this object, not the fields.
        /// </summary>
        private Linear genBarcode = new Linear();
        /// <summary>
        /// A relative address, which the browser resolves against the URL of the page holding this
        /// control; FormURL appends the query string.
        /// </summary>
        private String myURL = "linear.aspx";

		/// <summary>
		/// Constructs a new instance of LinearWebForm.
		/// </summary>
		public LinearWebForm() : base(System.Web.UI.HtmlTextWriterTag.Img)
		{

		}

		#region Overridden runtime properties
		//implemented properties
		/// <summary>
		/// Dispose memories occupied by this object.
		/// </summary>
		public override void Dispose()         
		{
			base.Dispose();
        }

        /// <summary>
        /// Add attributes to barcodes
        /// </summary>
        protected override void AddAttributesToRender(System.Web.UI.HtmlTextWriter output)
        {
            // Every field is copied before ApplyEncoderSettings runs and before the query string is
            // built. A setting left out here does not reach the image URL.
            genBarcode.Type = _type;
            genBarcode.Data = _Data;
            genBarcode.AddCheckSum = _AddCheckSum;
            genBarcode.AutoResize = _AutoResize;
            genBarcode.BarAlignment = _BarAlignment;

            genBarcode.UOM = _UOM;

            genBarcode.X = _X;
            genBarcode.Y = _Y;
            genBarcode.LeftMargin = _LeftMargin;
            genBarcode.RightMargin = _RightMargin;
            genBarcode.TopMargin = _TopMargin;
            genBarcode.BottomMargin = _BottomMargin;
            genBarcode.Resolution = _Resolution;

            genBarcode.Rotate = _Rotate;
            genBarcode.BarcodeWidth = _Width;
            genBarcode.BarcodeHeight = _Height;

            genBarcode.BackColor = _BackColor;
            genBarcode.ForeColor = _ForeColor;
            genBarcode.TopTextFont = _TopTextFont;

            genBarcode.TopTextColor = _TopTextColor;
            genBarcode.ShowText = _ShowText;
            genBarcode.ShowCheckSumChar = _ShowCheckSumChar;
            genBarcode.TextFont = _TextFont;

            genBarcode.TextMargin = _TextMargin;
            genBarcode.TextColor = _TextColor;

            genBarcode.Format = _format;
            genBarcode.SupData = _SupData;
            genBarcode.SupHeight = _SupHeight;

			genBarcode.SupSpace = _SupSpace;
			genBarcode.UPCENumber = _UPCENumber;
			genBarcode.I = _I;
			genBarcode.N = _N;
			genBarcode.ShowStartStopInText = _ShowStartStopInText;
			genBarcode.BearerBarHori = _BearerBarHori;

			genBarcode.BearerBarVert = _BearerBarVert;
            genBarcode.ProcessTilde = _ProcessTilde;

			genBarcode.FNC1 = _FNC1;
			genBarcode.ApplicationIndicator = _ApplicationIndicator;

			genBarcode.CodabarStartChar = _StartCodabarChar;
			genBarcode.CodabarStopChar = _StopCodabarChar;
			genBarcode.ShortTallRatio = _ShortTallRatio;

            genBarcode.CompositeSymbol = _CompositeSymbol;
            genBarcode.SegmentWidth = _SegmentWidth;

			// Runs after all settings are copied and before the query string is read from
			// genBarcode.
			genBarcode.ApplyEncoderSettings();

			// base.AddAttributesToRender is not called, so the tag carries only src and no id,
			// class or style. Passing false writes the value without HTML attribute encoding; only
			// the query values are URL-encoded, in MakeImageUrlParams.
			output.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Src, FormURL(myURL), false);
        }

        /// <summary>
		/// Form url string for http request.
		/// </summary>
        private string FormURL(string url)
		{
			string query = MakeImageUrlParams();
			// With no parameters the bare address is returned, with no '?'.
			if (query != "")
            {
                return url + "?" + query;
            } 
            else
            {
                return url;
            }
		}

        // Create the proper URL for a querystring
		public string MakeImageUrlParams()
		{
			// This method is public, so it can run outside rendering. Before AddAttributesToRender
			// has run, it reflects the generator's earlier or default state, not this control's
			// properties.
			NameValueCollection parameters = LinearWebStream.MakeHttpParametersString(genBarcode);
			StringBuilder sb = new StringBuilder();
			for(int i = 0; i < parameters.Count; i++)
			{
				if (i != 0) sb.Append("&");
				// Keys go in as they are and only values are URL-encoded; a value of "AB 12" is
				// sent as "AB+12".
				sb.Append(parameters.GetKey(i));
				sb.Append("=");
				sb.Append(System.Web.HttpUtility.UrlEncode(parameters.Get(i)) );
			}
			return sb.ToString();
		}

		/// <summary>
		/// Called by ASP.NET when the control is prepared to be rendered. 
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
		}

		/// <summary>
		/// Renders the contents of this control.
		/// </summary>
		protected override void RenderContents(System.Web.UI.HtmlTextWriter output)
		{
			// The image tag has no inner content; the barcode comes from the src address.
			base.RenderContents(output);
        }

        #endregion

        #region Custom designer-visible properties

        /// <summary>
        /// Barcode symbology type.
        /// </summary>
        [Category("Barcode Basic"),
        Description("Barcode symbology type.")]
        public BarcodeType Type
        {
            get 
            {
                return _type;
            }
            set 
            {
                // All setters store the value as given. The ranges and valid values named in the
                // descriptions are not checked in this class.
                _type = value;
            }
        }

		/// <summary>
		/// Barcode data to be encoded.
		/// </summary>
        [Category("Barcode Basic"),
        Description("Barcode data to be encoded.")]
        public System.String Data
		{
			get
			{
                return _Data;
			}
			set
			{
				// Null or empty data is stored as given.
				_Data = value;
			}
        }

		/// <summary>
		/// Determine whether to add checksum digit(s) to the end of barcode data.
		/// </summary>
        [Category("Barcode Basic"),
        Description("Determine whether to add checksum digit(s) to the end of barcode data.")]
        public System.Boolean AddCheckSum
		{
			get
			{
                return _AddCheckSum;
			}
			set
			{
				_AddCheckSum = value;
			}
        }

		/// <summary>
		/// Barcode encoding image format. Valid formates are Bmp, Gif, Jpeg, Png and Tiff.
		/// </summary>
		[Category("Barcode Basic"),
        Description("Barcode encoding image format. Valid formates are Bmp, Gif, Jpeg, Png and Tiff.")]
        public System.Drawing.Imaging.ImageFormat Format
		{
			get
			{
				return _format;
			}
			set
			{
				// Any ImageFormat can be assigned; the five formats listed in the description are
				// not enforced here.
				_format = value;
			}
		}


        /// <summary>
		/// Determine whether to resize the barcode image when manual setting does not
        /// meet the barcode specification.
		/// </summary>
        [Category("Barcode Size"),
        Description("Determine whether to resize the barcode image when manual setting does not meet the barcode specification.")]
        public System.Boolean AutoResize
		{
			get
			{
                return _AutoResize;
			}
			set
			{
				_AutoResize = value;
			}
		}

		/// <summary>
		/// Barcode bar horizontal alignment in the barcode.
		/// </summary>
		[Category("Barcode Size"),
        Description("Barcode bar horizontal alignment in the barcode.")]
        public AlignmentHori BarAlignment
		{
			get
			{
				return _BarAlignment;
			}
			set
			{
				_BarAlignment = value;
			}
        }
		/// <summary>
		/// Unit of measure for all size related settings.
		/// </summary>
        [Category("Barcode Size"),
        Description("Unit of measure for all size related settings.")]
        public UnitOfMeasure UOM
		{
			get
			{
                return _UOM;
			}
			set
			{
				// Only the unit is stored; X, Y, margins and sizes already set are not converted
				// here.
				_UOM = value;
			}
        }
		
		/// <summary>
		/// Barcode module width (the narrowest bar width).
		/// </summary>
        [Category("Barcode Size"),
        Description("Barcode module width (the narrowest bar width).")]
        public System.Single X
		{
			get
			{
                return _X;
			}
			set
			{
				_X = value;
			}
		}

		/// <summary>
		/// Barcode module height (bar height).
		/// </summary>
        [Category("Barcode Size"),
        Description("Barcode module height (bar height).")]
        public System.Single Y
		{
			get
			{
                return _Y;
			}
			set
			{
				_Y = value;
			}
		}

		/// <summary>
		/// Barcode image left margin.
		/// </summary>
        [Category("Barcode Size"),
        Description("Barcode image left margin.")]
        public System.Single LeftMargin
		{
			get
			{
                return _LeftMargin;
			}
			set
			{
				_LeftMargin = value;
			}
		}

		/// <summary>
		/// Barcode image right margin.
		/// </summary>
        [Category("Barcode Size"),
        Description("Barcode image right margin.")]
        public System.Single RightMargin
		{
			get
			{
                return _RightMargin;
			}
			set
			{
				_RightMargin = value;
			}
		}

		/// <summary>
		/// Barcode image top margin.
		/// </summary>
        [Category("Barcode Size"),
        Description("Barcode image top margin.")]
        public System.Single TopMargin
		{
			get
			{
                return _TopMargin;
			}
			set
			{
				_TopMargin = value;
			}
		}

		/// <summary>
		/// Barcode image bottom margin.
		/// </summary>
        [Category("Barcode Size"),
        Description("Barcode image bottom margin.")]
        public System.Single BottomMargin
		{
			get
			{
                return _BottomMargin;
			}
			set
			{
				_BottomMargin = value;
			}
		}

		/// <summary>
		/// Barcode image resolution in api.
		/// </summary>
        [Category("Barcode Size"),
        Description("Barcode image resolution in api.")]
        public System.Int32 Resolution
		{
			get
			{
                return _Resolution;
			}
			set
			{
				// Zero or negative values are not rejected here.
				_Resolution = value;
			}
        }

		/// <summary>
		/// Barcode image orientation.
		/// </summary>
        [Category("Barcode Size"),
        Description("Barcode image orientation.")]
        public Rotate Rotate
		{
			get
			{
                return _Rotate;
			}
			set
			{
				_Rotate = value;
			}
		}

		/// <summary>
		/// Barcode image width.
		/// </summary>
        [Category("Barcode Size"),
        Description("Barcode image width.")]
        public System.Single Width
		{
			get
			{
                return _Width;
			}
			set
			{
				// Hides the inherited Unit-typed Width; only this float is copied to genBarcode.
				_Width = value;
			}
		}

		/// <summary>
		/// Barcode image height.
		/// </summary>
        [Category("Barcode Size"),
        Description("Barcode image height.")]
        public System.Single Height
		{
			get
			{
                return _Height;
			}
			set
			{
				// Hides the inherited Unit-typed Height; only this float is copied to genBarcode.
				_Height = value;
			}
        }

		/// <summary>
		/// Barcode background color.
		/// </summary>
        [Category("Barcode Color"),
        Description("Barcode background color.")]
        public Color BackgroundColor
		{
			get
			{
                return _BackColor;
			}
			set
			{
				// Separate from the inherited BackColor, which is not copied to genBarcode.
				_BackColor = value;
			}
		}

		/// <summary>
		/// Barcode foreground color.
		/// </summary>
        [Category("Barcode Color"),
        Description("Barcode foreground color.")]
        public Color ForegroundColor
		{
			get
			{
                return _ForeColor;
			}
			set
			{
				// Separate from the inherited ForeColor, which is not copied to genBarcode.
				_ForeColor = value;
			}
		}

		/// <summary>
		/// Barcode top text font style. Only available for ISBN and ISSN.
		/// </summary>
        [Category("Barcode ISBN/ISSN"),
        Description("Barcode top text font style. Only available for ISBN and ISSN.")]
        public Font TopTextFont
		{
			get
			{
                return _TopTextFont;
			}
			set
			{
				// The Font object is handed to genBarcode by reference.
				_TopTextFont = value;
			}
		}

		/// <summary>
		/// Barcode top text color. Only available for ISBN and ISSN.
		/// </summary>
        [Category("Barcode ISBN/ISSN"),
        Description("Barcode top text color. Only available for ISBN and ISSN.")]
        public Color TopTextColor
		{
			get
			{
                return _TopTextColor;
			}
			set
			{
				_TopTextColor = value;
			}
        }

        /// <summary>
        /// Determine whether to display barcode data (human-readable text).
        /// </summary>
        [Category("Barcode Text"),
        Description("Determine whether to display barcode data (human-readable text).")]
        public System.Boolean ShowText
        {
            get
            {
                return _ShowText;
            }
            set
            {
                _ShowText = value;
            }
        }

        /// <summary>
        /// Determine whether to display checksum digit(s) in barcode data.
        /// </summary>
        [Category("Barcode Text"),
        Description("Determine whether to display checksum digit(s) in barcode data.")]
        public System.Boolean ShowCheckSumChar
        {
            get
            {
                return _ShowCheckSumChar;
            }
            set
            {
                _ShowCheckSumChar = value;
            }
        }

		/// <summary>
		/// Barcode human-readable text (data) font style.
		/// </summary>
        [Category("Barcode Text"),
        Description("Barcode human-readable text (data) font style.")]
        public Font TextFont
		{
			get
			{
                return _TextFont;
			}
			set
			{
				_TextFont = value;
			}
		}

		/// <summary>
		/// Space between barcode bar and its human-readable text (data).
		/// </summary>
        [Category("Barcode Text"),
        Description("Space between barcode bar and its human-readable text (data).")]
        public System.Single TextMargin
		{
			get
			{
                return _TextMargin;
			}
			set
			{
				_TextMargin = value;
			}
		}

		/// <summary>
		/// Barcode human-readable text (data) color.
		/// </summary>
        [Category("Barcode Text"),
        Description("Barcode human-readable text (data) color.")]
        public Color TextColor
		{
			get
			{
                return _TextColor;
			}
			set
			{
				_TextColor = value;
			}
		}

		/// <summary>
		/// Supplement data which should be 2 or 5 digits. Only available for EAN8, EAN13, UPCA, UPCE, ISBN and ISSN.
		/// </summary>
        [Category("Barcode UPC/EAN"),
        Description("Supplement data which should be 2 or 5 digits. Only available for EAN8, EAN13, UPCA, UPCE, ISBN and ISSN.")]
        public string SupData
		{
			get
			{
				return _SupData;
			}
			set
			{
				// The 2-or-5-digit length is not checked here.
				_SupData = value;
			}
		}

        /// <summary>
        /// Supplement symbology bar height which is a multiple of Y, 0 - 1.0(100%) inclusive. Only available for EAN8, EAN13, UPCA, UPCE, ISBN and ISSN.
        /// </summary>
        [Category("Barcode UPC/EAN"),
        Description("Supplement symbology bar height which is a multiple of Y, 0 - 1.0(100%) inclusive. Only available for EAN8, EAN13, UPCA, UPCE, ISBN and ISSN.")]
        public float SupHeight
        {
            get
            {
                return _SupHeight;
            }
            set
            {
                _SupHeight = value;
            }
        }

		/// <summary>
		/// Separation between the barcode and the supplement symbology. Only available for EAN8, EAN13, UPCA, UPCE, ISBN and ISSN.
		/// </summary>
        [Category("Barcode UPC/EAN"),
        Description("Separation between the barcode and the supplement symbology. Only available for EAN8, EAN13, UPCA, UPCE, ISBN and ISSN.")]
        public float SupSpace
		{
			get
			{
				return _SupSpace;
			}
			set
			{
				_SupSpace = value;
			}
		}

		/// <summary>
		/// Determine the encoding system in UPC-E. UPCE Number System. Valid values are 0 and 1.
		/// </summary>
		[Category("Barcode UPC/EAN"),
        Description("Determine the encoding system in UPC-E. UPCE Number System. Valid values are 0 and 1.")]
        public int UPCENumber
		{
			get
			{
				return _UPCENumber;
			}
			set
			{
				// Values other than 0 and 1 are stored as given.
				_UPCENumber = value;
			}
		}

		/// <summary>
		/// The space between two characters in Code 39 whose value is a multiple of X.
		/// </summary>
		[Category("Barcode Code39"),
        Description("The space between two characters in Code 39 whose value is a multiple of X.")]
        public float I
		{
			get
			{
				return _I;
			}
			set
			{
				_I = value;
			}
		}

		/// <summary>
		/// Wide bar to the narrowest bar ratio, 2.0 - 3.0 inclusive. Only available for
		/// CODABAR, CODE2OF5, CODE39, ITF14, IDENTCODE and INTERLEAVED25.
		/// </summary>
		[Category("Barcode Code39"),
        Description("Wide bar to the narrowest bar ratio, 2.0 - 3.0 inclusive. Only available for CODABAR, CODE2OF5, CODE39, ITF14, IDENTCODE and INTERLEAVED25.")]
        public float N
		{
			get
			{
				return _N;
			}
			set
			{
				// The 2.0 to 3.0 range is not checked here.
				_N = value;
			}
		}

		/// <summary>
		/// Determine whether to display the start and stop characters (*) on both sides of Code 39 barcode.
		/// </summary>
		[Category("Barcode Code39"),
        Description("Determine whether to display the start and stop characters (*) on both sides of Code 39 barcode.")]
        public bool ShowStartStopInText
		{
			get
			{
				return _ShowStartStopInText;
			}
			set
			{
				_ShowStartStopInText = value;
			}
		}

		/// <summary>
		/// The value of ITF14 horizontal bearer bars. Valid value is 0 - 10 which is a multiple of X.
		/// </summary>
		[Category("Barcode ITF14"),
        Description("The value of ITF14 horizontal bearer bars. Valid value is 0 - 10 which is a multiple of X.")]
        public float BearerBarHori
		{
			get
			{
				return _BearerBarHori;
			}
			set
			{
				// The 0 to 10 range is not checked here.
				_BearerBarHori = value;
			}
		}


		/// <summary>
		/// The value of ITF14 vertical bearer bars. Valid value is 0 - 10 which is a multiple of X.
		/// </summary>
		[Category("Barcode ITF14"),
        Description("The value of ITF14 vertical bearer bars. Valid value is 0 - 10 which is a multiple of X.")]
        public float BearerBarVert
		{
			get
			{
				return _BearerBarVert;
			}
			set
			{
				_BearerBarVert = value;
			}
        }

        /// <summary>
        /// When enabled, the tilde character (~) can be used to specify special characters in the input data of Code 39, Code 128, and EAN128.
        /// </summary>
        [Category("Barcode Code128"),
        Description("When enabled, the tilde character (~) can be used to specify special characters in the input data of Code 39, Code 128, and EAN128.")]
        public System.Boolean ProcessTilde
        {
            get
            {
                return _ProcessTilde;
            }
            set
            {
                _ProcessTilde = value;
            }
        }


		/// <summary>
		/// The single character Function Code 1, which is used to specify that a Code 128 is a GS1-128 barcode.
		/// </summary>
		[Category("Barcode Code128"),
        Description("The single character Function Code 1, which is used to specify that a Code 128 is a GS1-128 barcode.")]
        public FNC1 FNC1
		{
			get
			{
				return _FNC1;
			}
			set
			{
				_FNC1 = value;
			}
        }


		/// <summary>
		/// Application Identifier (AI) defines the purpose of the data in the symbol and how it is to be used. An AI is commonly used in GS1 barcodes.
		/// </summary>
		[Category("Barcode Code128"),
        Description("Application Identifier (AI) defines the purpose of the data in the symbol and how it is to be used. An AI is commonly used in GS1 barcodes.")]
        public int ApplicationIndicator
		{
			get
			{
				return _ApplicationIndicator;
			}
			set
			{
				_ApplicationIndicator = value;
			}
		}


		/// <summary>
		/// Codabar start character. Valid values are A, B, C and D.
		/// </summary>
		[Category("Barcode Codabar"),
        Description("Codabar start character. Valid values are A, B, C and D.")]
        public CodabarStartStopChar CodabarStartChar
		{
			get
			{
				return _StartCodabarChar;
			}
			set
			{
				_StartCodabarChar = value;
			}
        }


		/// <summary>
		/// Codabar stop character. Valid values are A, B, C and D.
		/// </summary>
		[Category("Barcode Codabar"),
        Description("Codabar stop character. Valid values are A, B, C and D.")]
        public CodabarStartStopChar CodabarStopChar
		{
			get
			{
				return _StopCodabarChar;
			}
			set
			{
				_StopCodabarChar = value;
			}
		}


		/// <summary>
		/// Short bar to tall bar ratio, 0 - 1.0 inclusive. Only available for PLANET and POSTNET.
		/// </summary>
		[Category("Barcode Postnet Planet"),
        Description("Short bar to tall bar ratio, 0 - 1.0 inclusive. Only available for PLANET and POSTNET.")]
        public float ShortTallRatio
		{
			get
			{
				return _ShortTallRatio;
			}
			set
			{
				// The 0 to 1.0 range is not checked here.
				_ShortTallRatio = value;
			}
        }

        /// <summary>
        /// Determine whether to append composite items to the RSS barcodes <value>true</value> or <value>false</value>
        /// </summary>
        [Category("Barcode Databar"),
        Description("")]
        public System.Boolean CompositeSymbol
        {
            get
            {
                return _CompositeSymbol;
            }
            set
            {
                _CompositeSymbol = value;
            }
        }

        /// <summary>
        /// RSS 14 Barcode Width
        /// </summary>
        [Category("Barcode Databar"),
        Description("")]
        public System.Int32 SegmentWidth
        {
            get
            {
                return _SegmentWidth;
            }
            set
            {
                _SegmentWidth = value;
            }
        }
        #endregion
	}
}
