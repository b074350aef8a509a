/*
 * Wraps a PDF417 engine object in a Windows Forms user control, so the stacked barcode can be
 * placed on a form and configured in the designer, including its macro and truncated settings.
 * Property setters only store values in private fields. updateBarcode copies all of them onto the
 * engine, and each paint, draw and save method calls it first, so rendering reflects the latest
 * settings. On paint, the bitmap is rendered at the paint surface's DPI and the control is resized
 * to it. Width and Height here describe the barcode, so the control's own size is reached through
 * base.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace OnBarcode.Barcode.WinForms
{
    /// <summary>
    /// Summary description for PDF417.
    /// </summary>
    [ToolboxBitmap(typeof(PDF417WinForm), "logo.bmp")]
    public class PDF417WinForm : System.Windows.Forms.UserControl
    {
	    /// <summary>
	    /// Every setting starts from the PDF417 engine's static default, so a fresh control renders
	    /// the same as a fresh engine object.
	    /// </summary>
	    private string mData = PDF417.DefaultData;
	    private bool mProcessTilde = PDF417.DefaultProcessTilde;
	    private PDF417DataMode mDataMode = PDF417.DefaultDataMode;
	    private PDF417ECL mECL = PDF417.DefaultECL;
	    private int mRowCount = PDF417.DefaultRowCount;
	    private int mColumnCount = PDF417.DefaultColumnCount;
	    private bool mTruncated = PDF417.DefaultTruncated;
	    private bool mMacro = PDF417.DefaultMacro;
	    /// <summary>
	    /// The three macro values are copied to the engine on every render like any other field.
	    /// The control never checks them against Macro or against each other.
	    /// </summary>
	    private int mMacroSegmentIndex = PDF417.DefaultMacroSegmentIndex;
	    private int mMacroSegmentCount = PDF417.DefaultMacroSegmentCount;
	    private int mMacroFileIndex = PDF417.DefaultMacroFileIndex;
	    private ImageFormat mImageFormat = PDF417.DefaultImageFormat;
	    private bool mAutoResize = PDF417.DefaultAutoResize;
	    private AlignmentHori mBarAlignment = PDF417.DefaultBarAlignment;
	    private UnitOfMeasure mUOM = PDF417.DefaultUOM;
	    private float mX = PDF417.DefaultX;
	    private float mXtoYRatio = PDF417.DefaultXtoYRatio;
	    private float mLeftMargin = PDF417.DefaultLeftMargin;
	    private float mRightMargin = PDF417.DefaultRightMargin;
	    private float mTopMargin = PDF417.DefaultTopMargin;	
	    private float mBottomMargin = PDF417.DefaultBottomMargin;
	    /// <summary>
	    /// There is no default here; the constructor fills it from the screen's horizontal DPI.
	    /// </summary>
	    private int mResolution;
	    private Rotate mRotate = PDF417.DefaultRotate;
	    private float mWidth = PDF417.DefaultBarcodeWidth;
	    private float mHeight = PDF417.DefaultBarcodeHeight;
	    private System.Drawing.Color mBackColor = PDF417.DefaultBackColor;
	    private System.Drawing.Color mForeColor = PDF417.DefaultForeColor;

        /// <summary>
        /// With no access modifier this field is private. It is the single engine shared by
        /// painting, drawing and saving, and its settings are overwritten from the fields before
        /// each render.
        /// </summary>
        PDF417 pdf417 = new PDF417();

	    public PDF417WinForm()
	    {
		    using (Graphics screen = this.CreateGraphics())
		    {
			    // The float DpiX is truncated by the cast, so 96.5 would be stored as 96.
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
        /// Each paint renders a new bitmap, because the control keeps no cached image.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            updateBarcode();
            drawBarcode(e.Graphics);
        }

        /// <summary>
        /// Copies all twenty-seven fields onto the engine. It must precede every engine render,
        /// because none of this control's property setters reach the engine.
        /// </summary>
        private void updateBarcode()    
        {
		    pdf417.Data = mData;
		    pdf417.ProcessTilde = mProcessTilde;
		    pdf417.DataMode = mDataMode;
		    pdf417.ECL = mECL;
		    pdf417.RowCount = mRowCount;
		    pdf417.ColumnCount = mColumnCount;
		    pdf417.Truncated = mTruncated;
		    pdf417.Macro = mMacro;
		    pdf417.MacroSegmentIndex = mMacroSegmentIndex;
		    pdf417.MacroSegmentCount = mMacroSegmentCount;
		    pdf417.MacroFileIndex = mMacroFileIndex;
		    pdf417.ImageFormat = mImageFormat;
		    pdf417.AutoResize = mAutoResize;
		    pdf417.BarAlignment = mBarAlignment;
		    pdf417.UOM = mUOM;
		    pdf417.X = mX;
		    pdf417.XtoYRatio = mXtoYRatio;
		    pdf417.LeftMargin = mLeftMargin;
		    pdf417.RightMargin = mRightMargin;
		    pdf417.TopMargin = mTopMargin;
		    pdf417.BottomMargin = mBottomMargin;
		    pdf417.Resolution = mResolution;
		    pdf417.Rotate = mRotate;
		    pdf417.BarcodeWidth = mWidth;
		    pdf417.BarcodeHeight = mHeight;
		    pdf417.BackColor = mBackColor;
		    pdf417.ForeColor = mForeColor;
        }

	    /// <summary>
	    /// Renders onto any Graphics, such as the paint surface or a printer page, at that
	    /// surface's DPI, then sizes the control to the bitmap.
	    /// </summary>
	    public void drawBarcode(Graphics graphics) 
	    {
            updateBarcode();
            // Pixel units at scale 1 make the width and height passed to DrawImage one device
            // pixel per bitmap pixel, so a caller's page transform cannot stretch the barcode.
            graphics.PageUnit = GraphicsUnit.Pixel;
            graphics.PageScale = 1.0f;
            // The engine's resolution is swapped only for this render and then put back. The other
            // render paths set it again from mResolution through updateBarcode in any case.
            int oldResolution = pdf417.Resolution;
            pdf417.Resolution = (int)graphics.DpiX;
            Bitmap image = pdf417.drawBarcode();
            graphics.DrawImage(image, 0, 0, image.Width, image.Height);
            pdf417.Resolution = oldResolution;

            // The image is already turned for 90 and 270 degrees, so its sides are the control's.
            base.Width = image.Width;
            base.Height = image.Height;
	    }

        /// <summary>
        /// Returns the bitmap at the stored Resolution without drawing it on the control.
        /// </summary>
        public Bitmap drawBarcode() 
        {
            updateBarcode();
            return pdf417.drawBarcode();
        }
        /// <summary>
        /// Pushes the current properties first, so the written image matches them, at the stored
        /// Resolution.
        /// </summary>
        public void SaveAsImage(Stream fileStream) 
        {
            updateBarcode();
            pdf417.drawBarcode(fileStream);
        }

        /// <summary>
        /// Same as the stream overload, but the engine writes to the named file.
        /// </summary>
        public void SaveAsImage(string filename)
        {
            updateBarcode();
            pdf417.drawBarcode(filename);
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
        [Category("Barcode Basic"), Description("When enabled, the tilde character (~) can be used to specify special characters in the input data.")]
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
        [Category("Barcode Basic"), Description("Specify how the information is encoded in PDF417 barcode.")]
	    public PDF417DataMode DataMode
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
        [Category("Barcode Basic"), Description("PDF417 error correction level, which enables the data to be restored even if the symbol is partially dirty or damaged.")]
	    public PDF417ECL ECL
	    {
		    get
		    {
			    return mECL;
		    }
		    set
		    {
			    mECL = value;
		    }
	    }
        [Category("Barcode Basic"), Description("PDF417 number of rows")]
	    public int RowCount
	    {
		    get
		    {
			    return mRowCount;
		    }
		    set
		    {
			    mRowCount = value;
		    }
	    }
        /// <summary>
        /// The 1 - 30 range in the description is not enforced here. The setter stores any int, and
        /// the value reaches the engine unchanged.
        /// </summary>
        [Category("Barcode Basic"), Description("PDF417 number of columns, 1 - 30. Commonly, the maximum value of 30 is difficult to be read by most scanners.")]
	    public int ColumnCount
	    {
		    get
		    {
			    return mColumnCount;
		    }
		    set
		    {
			    mColumnCount = value;
		    }
	    }
        [Category("Barcode Basic"), Description("Determine whether to encode a truncated PDF417 barcode for space concern.")]
	    public bool Truncated
	    {
		    get
		    {
			    return mTruncated;
		    }
		    set
		    {
			    mTruncated = value;
		    }
	    }
        /// <summary>
        /// Only sets a flag. MacroSegmentIndex, MacroSegmentCount and MacroFileIndex are set
        /// separately and are passed along whatever this flag's value.
        /// </summary>
        [Category("Barcode Basic"), Description("When set to true, Macro PDF417 barcode can be encoded.")]
	    public bool Macro
	    {
		    get
		    {
			    return mMacro;
		    }
		    set
		    {
			    mMacro = value;
		    }
	    }
        [Category("Barcode Basic"), Description("Macro PDF417 segment index.")]
	    public int MacroSegmentIndex
	    {
		    get
		    {
			    return mMacroSegmentIndex;
		    }
		    set
		    {
			    mMacroSegmentIndex = value;
		    }
	    }
        [Category("Barcode Basic"), Description("Macro PDF417 segment count.")]
	    public int MacroSegmentCount
	    {
		    get
		    {
			    return mMacroSegmentCount;
		    }
		    set
		    {
			    mMacroSegmentCount = value;
		    }
	    }
        [Category("Barcode Basic"), Description("Macro PDF417 file index.")]
	    public int MacroFileIndex
	    {
		    get
		    {
			    return mMacroFileIndex;
		    }
		    set
		    {
			    mMacroFileIndex = value;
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
        [Category("Barcode Size"), Description("Barcode module width.")]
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
        /// <summary>
        /// The 0 - 1.0 range is not checked here either. The value is handed to the engine's
        /// XtoYRatio on the next render.
        /// </summary>
        [Category("Barcode Size"), Description("PDF417 module width to module height ratio, 0 - 1.0 inclusive.")]
	    public float XtoYRatio
	    {
		    get
		    {
			    return mXtoYRatio;
		    }
		    set
		    {
			    mXtoYRatio = value;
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
        /// Hides Control.Width with a float that sets the barcode width, so code holding a
        /// PDF417WinForm reference gets this property. That is why drawBarcode(Graphics) uses
        /// base.Width to size the control.
        /// </summary>
        [Category("Barcode Size"), Description("Barcode image width")]
	    public float Width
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
        /// <summary>
        /// Hides Control.Height in the same way; the control's real height is set through
        /// base.Height.
        /// </summary>
        [Category("Barcode Size"), Description("Barcode image height")]
	    public float Height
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
        /// Named BackgroundColor rather than BackColor, so Control.BackColor keeps its usual
        /// meaning, and this value goes to the engine's BackColor.
        /// </summary>
        [Category("Barcode Color"), Description("Barcode background color")]
	    public System.Drawing.Color BackgroundColor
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
        /// Likewise leaves Control.ForeColor untouched; the value goes only to the engine's
        /// ForeColor.
        /// </summary>
        [Category("Barcode Color"), Description("Barcode foreground color")]
	    public System.Drawing.Color ForegroundColor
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
