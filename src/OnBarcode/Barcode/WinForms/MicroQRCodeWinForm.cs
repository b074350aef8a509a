/*
 * Wraps a MicroQRCode engine object in a Windows Forms user control, so the barcode can be placed
 * on a form and set up in the designer. Each property setter only stores its value in a private
 * field. updateBarcode copies every field onto the engine, and each paint, draw and save method
 * calls it first, so the engine renders the latest settings. On paint, the bitmap is rendered at
 * the paint surface's own DPI and the control is then sized to that bitmap. The stored Resolution
 * starts as the screen DPI read in the constructor and is used for returned and saved images.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace OnBarcode.Barcode.WinForms
{
    /// <summary>
    /// Summary description for MicroQRCode.
    /// </summary>
    [ToolboxBitmap(typeof(MicroQRCodeWinForm), "logo.bmp")]
    public class MicroQRCodeWinForm : System.Windows.Forms.UserControl
    {
	    /// <summary>
	    /// Every setting starts from the engine's own static default, so a fresh control renders
	    /// the same as a fresh MicroQRCode object would.
	    /// </summary>
	    private string mData = MicroQRCode.DefaultData;
	    private bool mProcessTilde = MicroQRCode.DefaultProcessTilde;
	    private QRCodeDataMode mDataMode = MicroQRCode.DefaultDataMode;
	    private MicroQRCodeVersion mVersion = MicroQRCode.DefaultVersion;
	    private System.Drawing.Imaging.ImageFormat mImageFormat = MicroQRCode.DefaultImageFormat;
	    private bool mAutoResize = MicroQRCode.DefaultAutoResize;
	    private AlignmentHori mBarAlignment = MicroQRCode.DefaultBarAlignment;
	    private UnitOfMeasure mUOM = MicroQRCode.DefaultUOM;
	    private float mX = MicroQRCode.DefaultX;
	    private float mLeftMargin = MicroQRCode.DefaultLeftMargin;
	    private float mRightMargin = MicroQRCode.DefaultRightMargin;
	    private float mTopMargin = MicroQRCode.DefaultTopMargin;
	    private float mBottomMargin = MicroQRCode.DefaultBottomMargin;
	    /// <summary>
	    /// There is no default here; the constructor fills it from the screen's horizontal DPI.
	    /// </summary>
	    private int mResolution;
	    private Rotate mRotate = MicroQRCode.DefaultRotate;
	    private float mWidth = MicroQRCode.DefaultBarcodeWidth;
	    private float mHeight = MicroQRCode.DefaultBarcodeHeight;
	    private System.Drawing.Color mBackColor = MicroQRCode.DefaultBackColor;
	    private System.Drawing.Color mForeColor = MicroQRCode.DefaultForeColor;

        /// <summary>
        /// This is the one engine instance shared by painting, drawing and saving. Its properties
        /// are overwritten from the fields before each render, so values set on it directly would
        /// not last.
        /// </summary>
        private MicroQRCode microQRCode = new MicroQRCode();

	    public MicroQRCodeWinForm()
	    {
		    using (Graphics screen = this.CreateGraphics())
		    {
			    // DpiX is a float and the cast truncates it, so a fractional DPI such as 96.5
			    // becomes 96.
			    mResolution = (int)screen.DpiX;
		    }
	    }

	    /// <summary>
	    /// Clean up any resources being used.
	    /// </summary>
	    protected override void Dispose(bool disposing)
	    {
            base.Dispose(disposing);
	    }

        /// <summary>
        /// Each paint renders a fresh bitmap, because the control keeps no cached image between
        /// paints.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            updateBarcode();
            drawBarcode(e.Graphics);
        }

        /// <summary>
        /// Copies all nineteen fields onto the engine. It must run before any engine render,
        /// because this control's property setters never touch the engine.
        /// </summary>
        private void updateBarcode()    
        {
		    microQRCode.Data = mData;
		    microQRCode.ProcessTilde = mProcessTilde;
		    microQRCode.DataMode = mDataMode;
		    microQRCode.Version = mVersion;
		    microQRCode.ImageFormat = mImageFormat;
		    microQRCode.AutoResize = mAutoResize;
		    microQRCode.BarAlignment = mBarAlignment;
		    microQRCode.UOM = mUOM;
		    microQRCode.X = mX;
		    microQRCode.LeftMargin = mLeftMargin;
		    microQRCode.RightMargin = mRightMargin;
		    microQRCode.TopMargin = mTopMargin;
		    microQRCode.BottomMargin = mBottomMargin;
		    microQRCode.Resolution = mResolution;
		    microQRCode.Rotate = mRotate;
		    microQRCode.BarcodeWidth = mWidth;
		    microQRCode.BarcodeHeight = mHeight;
		    microQRCode.BackColor = mBackColor;
		    microQRCode.ForeColor = mForeColor;
        }

        /// <summary>
        /// Renders onto any Graphics, such as the paint surface or a printer page, at that
        /// surface's DPI instead of the stored Resolution.
        /// </summary>
        public void drawBarcode(Graphics graphics) 
        {
            updateBarcode();
            // Pixel units at scale 1 make the DrawImage size below map one bitmap pixel to one
            // device pixel, so a page transform left on the Graphics by a caller does not rescale
            // the barcode.
            graphics.PageUnit = GraphicsUnit.Pixel;
            graphics.PageScale = 1.0f;
            // The swap is temporary, so the stored Resolution stays the one used by drawBarcode()
            // and SaveAsImage. Those paths also reset it through updateBarcode before rendering.
            int oldResolution = microQRCode.Resolution;
            microQRCode.Resolution = (int)graphics.DpiX;
            Bitmap image = microQRCode.drawBarcode();
            graphics.DrawImage(image, 0, 0, image.Width, image.Height);
            microQRCode.Resolution = oldResolution;
            // The image is already turned for 90 and 270 degrees, so its sides are the control's.
            this.Width = image.Width;
            this.Height = image.Height;
        }

        /// <summary>
        /// Returns the bitmap rendered at the stored Resolution rather than at a screen DPI. The
        /// control itself does not draw this image.
        /// </summary>
        public Bitmap drawBarcode() 
        {
            updateBarcode();
            return microQRCode.drawBarcode();
        }
        /// <summary>
        /// Pushes the current properties first, so the written image matches them, at the stored
        /// Resolution.
        /// </summary>
        public void SaveAsImage(Stream fileStream) 
        {
            updateBarcode();
            microQRCode.drawBarcode(fileStream);
        }

        /// <summary>
        /// Same as the stream overload, but the engine writes to the named file.
        /// </summary>
        public void SaveAsImage(string filename)
        {
            updateBarcode();
            microQRCode.drawBarcode(filename);
        }
        /// <summary>
        /// Like every property below, the setter only stores the value. The change reaches the
        /// barcode the next time it is painted, drawn or saved.
        /// </summary>
        [Category("Barcode Basic"), Description("Barcode data value to encode")]
	    public string Data
	    {
		    get
		    {
			    return mData;
		    }
		    set
		    {
			    mData = value;
		    }
	    }
        [Category("Barcode Basic"), Description("Process tilde")]
        public bool ProcessTilde
	    {
		    get
		    {
			    return mProcessTilde;
		    }
		    set
		    {
			    mProcessTilde = value;
		    }
	    }
        [Category("Barcode Basic"), Description("MicroQRCode data encoding mode")]
        public QRCodeDataMode DataMode
	    {
		    get
		    {
			    return mDataMode;
		    }
		    set
		    {
			    mDataMode = value;
		    }
	    }
        [Category("Barcode Basic"), Description("MicroQRCode version")]
        public MicroQRCodeVersion Version
	    {
		    get
		    {
			    return mVersion;
		    }
		    set
		    {
			    mVersion = value;
		    }
	    }
        [Category("Barcode Basic"), Description("Encoding image format")]
	    public ImageFormat ImageFormat
	    {
		    get
		    {
			    return mImageFormat;
		    }
		    set
		    {
			    mImageFormat = value;
		    }
	    }
        [Category("Barcode Size"), Description("Auto resize barcode image")]
        public bool AutoResize
	    {
		    get
		    {
			    return mAutoResize;
		    }
		    set
		    {
			    mAutoResize = value;
		    }
	    }
        [Category("Barcode Size"), Description("Barcode horizontal alignment in the image")]
        public AlignmentHori BarAlignment
	    {
		    get
		    {
			    return mBarAlignment;
		    }
		    set
		    {
			    mBarAlignment = value;
		    }
	    }
        [Category("Barcode Size"), Description("Unit of measure for all size related settings")]
	    public UnitOfMeasure UOM
	    {
		    get
		    {
			    return mUOM;
		    }
		    set
		    {
			    mUOM = value;
		    }
	    }
        [Category("Barcode Size"), Description("Barcode module width")]
        public float X
	    {
		    get
		    {
			    return mX;
		    }
		    set
		    {
			    mX = value;
		    }
	    }
        [Category("Barcode Size"), Description("Barcode image left margin")]
        public float LeftMargin
	    {
		get
		{
			return mLeftMargin;
		}
		set
		{
			mLeftMargin = value;
		}
	}
        [Category("Barcode Size"), Description("Barcode image right margin")]
	public float RightMargin
	{
		get
		{
			return mRightMargin;
		}
		set
		{
			mRightMargin = value;
		}
	}
        [Category("Barcode Size"), Description("Barcode image top margin")]
	public float TopMargin
	{
		get
		{
			return mTopMargin;
		}
		set
		{
			mTopMargin = value;
		}
	}
        [Category("Barcode Size"), Description("Barcode image bottom margin")]
	public float BottomMargin
	{
		get
		{
			return mBottomMargin;
		}
		set
		{
			mBottomMargin = value;
		}
	}
        /// <summary>
        /// Changing this affects drawBarcode() and SaveAsImage output. On-screen painting uses the
        /// paint surface's DPI instead.
        /// </summary>
        [Category("Barcode Size"), Description("Barcode image resolution in dpi")]
	public int Resolution
	{
		get
		{
			return mResolution;
		}
		set
		{
			mResolution = value;
		}
	}
        [Category("Barcode Size"), Description("Barcode image orientation")]
	public Rotate Rotate
	{
		get
		{
			return mRotate;
		}
		set
		{
			mRotate = value;
		}
	}
        /// <summary>
        /// Named BarcodeWidth rather than Width, so Control.Width still refers to the control's own
        /// size, which drawBarcode(Graphics) sets.
        /// </summary>
        [Category("Barcode Size"), Description("Barcode image width")]
	public float BarcodeWidth
	{
		get
		{
			return mWidth;
		}
		set
		{
			mWidth = value;
		}
	}
        [Category("Barcode Size"), Description("Barcode image height")]
	public float BarcodeHeight
	{
		get
		{
			return mHeight;
		}
		set
		{
			mHeight = value;
		}
	}
        /// <summary>
        /// Hides Control.BackColor, so setting it through this type changes the barcode's
        /// background color, not the control's own.
        /// </summary>
        [Category("Barcode Color"), Description("Barcode background color")]
	public System.Drawing.Color BackColor
	{
		get
		{
			return mBackColor;
		}
		set
		{
			mBackColor = value;
		}
	}
        /// <summary>
        /// Likewise hides Control.ForeColor; the value goes only to the engine's ForeColor.
        /// </summary>
        [Category("Barcode Color"), Description("Barcode foreground color")]
	public System.Drawing.Color ForeColor
	{
		get
		{
			return mForeColor;
		}
		set
		{
			mForeColor = value;
		}
	}

    }
}
