/*
 * Exposes PDF417 rendering over HTTP. makePDF417 maps query parameters onto data, encodation,
 * truncation, macro, image, unit, margin, size and color properties. Each parameter is applied
 * only when present and replaced by a PDF417 default when it cannot be read. drawBarcode sets the
 * content type from the resulting format, buffers PNG output in memory and writes other formats
 * directly, turning unknown formats into PNG. MakeHttpQueryString emits every property under the
 * same parameter names, with enums as integers and colors as hex.
 */
namespace OnBarcode.Barcode.ASPNET
{
    using System.IO;
    using System.Collections.Specialized;
    using System.Drawing.Imaging;
    using System.Web;

    /// <summary>
    /// Supports building PDF417 barcode object as image response stream in ASP.NET application.
    /// The PDF417 instance is built from the HTTP request object, the HTTP response is set with proper settings
    /// and eventually the PDF417 image output is written into the response stream.
    /// </summary>
    public class PDF417WebStream
    {
        /// <summary>
        /// Writes PDF417 image to stream in ASP.NET Web application.
        /// </summary>
        public static void drawBarcode(HttpRequest request, HttpResponse response)
        {
            // The barcode is fully built from the request before any response header is touched.
            PDF417 pdf417 = makePDF417(request);

            bool isPNG = false;
            // Each recognised format selects its own content type. Anything else is forced to PNG
            // in the final branch.
            if (pdf417.ImageFormat == ImageFormat.Gif)
            {
                response.ContentType = "image/gif";
            }
            else if (pdf417.ImageFormat == ImageFormat.Jpeg)
            {
                response.ContentType = "image/jpeg";
            }
            else if (pdf417.ImageFormat == ImageFormat.Tiff)
            {
                response.ContentType = "image/tiff";
            }
            else if (pdf417.ImageFormat == ImageFormat.Png)
            {
                response.ContentType = "image/png";
                isPNG = true;
            }
            else if (pdf417.ImageFormat == ImageFormat.Bmp)
            {
                response.ContentType = "image/bmp";
            }
            else
            {
                // Changing the barcode's own format keeps the drawn bytes consistent with the
                // image/png header set next.
                pdf417.ImageFormat = ImageFormat.Png;
                response.ContentType = "image/png";
                isPNG = true;
            }

            // Only PNG takes the buffered route below; the other four formats are written as they
            // are drawn.
            if (isPNG)
            {
                // Pre-draw PNG image using MemoryStream first, since clearing buffer can not occur after
                // stream has been written, for if image drawing is failed (due to server restriction or bad Linux fonts e.g.),
                // 500 error code for Response would not be returned correctly.
                using (MemoryStream ms = new MemoryStream())
                {
                    // Clear is called before drawing, and the content type is assigned again after
                    // it.
                    response.Clear();
                    response.ContentType = "image/png";
                    // The image is complete in memory before any of it reaches OutputStream.
                    pdf417.drawBarcode(ms);
                    ms.WriteTo(response.OutputStream);
                    // Because End is inside the using block, the MemoryStream is disposed however
                    // control leaves after it.
                    response.End();
                }
            }
            else
            {
                // gif, jpeg, tiff or bmp
                pdf417.drawBarcode(response.OutputStream);
                // Non-PNG images go straight into OutputStream, with no intermediate buffer.
                response.End();
            }
        }

        /// <summary>
        /// Builds a PDF417 object with information extracted from the HTTP request object.
        /// </summary>
        private static PDF417 makePDF417(HttpRequest request)
        { 
            // Properties whose parameters are absent keep whatever this new instance starts with.
            PDF417 barcode = new PDF417();

            // Only query-string parameters are read.
            NameValueCollection query = request.QueryString;
            
            // data
            if (query.Get("DATA") != null)
            {
                // DATA is assigned verbatim.
                barcode.Data = query.Get("DATA");
            }
            if (query.Get("PROCESS-TILDE") != null)
            {
                // Accepts t, true, f or false in any letter case. Other text leaves
                // DefaultProcessTilde in effect.
                barcode.ProcessTilde = WebUtils.parseBool(query.Get("PROCESS-TILDE"), PDF417.DefaultProcessTilde);
            }
            if (query.Get("DATA-MODE") != null)
            {
                barcode.DataMode = EnumUtil.parsePDF417DataMode(
                    query.Get("DATA-MODE"), PDF417.DefaultDataMode);
            }

            // encodation
            if (query.Get("ECL") != null)
            {
                // ECL goes through EnumUtil with DefaultECL as the fallback.
                barcode.ECL = EnumUtil.parsePDF417ECL(query.Get("ECL"), PDF417.DefaultECL);
            }
            if (query.Get("ROW-COUNT") != null)
            {
                // Counts must be whole numbers that int.Parse accepts. For example "10.0" or an
                // empty value gives DefaultRowCount.
                barcode.RowCount = WebUtils.parseInt(query.Get("ROW-COUNT"), PDF417.DefaultRowCount);
            }
            if (query.Get("COLUMN-COUNT") != null)
            {
                // COLUMN-COUNT follows the same rule and falls back to DefaultColumnCount.
                barcode.ColumnCount = WebUtils.parseInt(query.Get("COLUMN-COUNT"), PDF417.DefaultColumnCount);
            }

            // truncated
            if (query.Get("TRUNCATED") != null)
            {
                // TRUNCATED uses the same t/true/f/false rule as the other booleans.
                barcode.Truncated = WebUtils.parseBool(query.Get("TRUNCATED"), PDF417.DefaultTruncated);
            }

            // macro
            if (query.Get("MACRO") != null)
            {
                // The macro switch and the three macro numbers below are read one at a time, each
                // with its own default, and are not compared with each other here.
                barcode.Macro = WebUtils.parseBool(query.Get("MACRO"), PDF417.DefaultMacro);
            }
            if (query.Get("MACRO-SEGMENT-INDEX") != null)
            {
                // A value outside int range, such as 3000000000, makes int.Parse throw, so the
                // default is used.
                barcode.MacroSegmentIndex =
                    WebUtils.parseInt(query.Get("MACRO-SEGMENT-INDEX"), PDF417.DefaultMacroSegmentIndex);
            }
            if (query.Get("MACRO-SEGMENT-COUNT") != null)
            {
                barcode.MacroSegmentCount =
                    WebUtils.parseInt(query.Get("MACRO-SEGMENT-COUNT"), PDF417.DefaultMacroSegmentCount);
            }
            if (query.Get("MACRO-FILE-INDEX") != null)
            {
                // MACRO-FILE-INDEX is likewise an integer with DefaultMacroFileIndex as its
                // fallback.
                barcode.MacroFileIndex = WebUtils.parseInt(query.Get("MACRO-FILE-INDEX"), PDF417.DefaultMacroFileIndex); 
            }

            // image
            if (query.Get("IMAGE-FORMAT") != null)
            {
                // Accepts gif, jpg, jpeg, png, bmp, tif or tiff in any case. Other names give
                // DefaultImageFormat.
                barcode.ImageFormat = WebUtils.parseImageFormat(query.Get("IMAGE-FORMAT"), PDF417.DefaultImageFormat); 
            }
            
            if (query.Get("AUTO-RESIZE") != null)
            {
                barcode.AutoResize = WebUtils.parseBool(query.Get("AUTO-RESIZE"), PDF417.DefaultAutoResize); 
            }
            
            if (query.Get("BAR-ALIGNMENT") != null)
            {
                // The integer is cast to AlignmentHori without checking it against the enum's
                // declared members.
                barcode.BarAlignment = (AlignmentHori) WebUtils.parseInt(query.Get("BAR-ALIGNMENT"), (int) PDF417.DefaultBarAlignment);   
            }

            // uom
            if (query.Get("UOM") != null)
            {
                barcode.UOM = EnumUtil.parseUnitOfMeasure(query.Get("UOM"), PDF417.DefaultUOM);
            }
            if (query.Get("X") != null)
            {
                // Float parameters follow the current culture's number format, and unreadable text
                // gives the matching default.
                barcode.X = WebUtils.parseFloat(query.Get("X"), PDF417.DefaultX);
            }
            if (query.Get("X-Y-RATIO") != null)
            {
                // X-Y-RATIO sets XtoYRatio, a value the MicroQRCode stream does not take.
                barcode.XtoYRatio = WebUtils.parseFloat(query.Get("X-Y-RATIO"), PDF417.DefaultXtoYRatio);
            }

            if (query.Get("LEFT-MARGIN") != null)
            {
                barcode.LeftMargin = WebUtils.parseFloat(query.Get("LEFT-MARGIN"), PDF417.DefaultLeftMargin);            
            }
            if (query.Get("RIGHT-MARGIN") != null)
            {
                barcode.RightMargin = WebUtils.parseFloat(query.Get("RIGHT-MARGIN"), PDF417.DefaultRightMargin);
            }
            if (query.Get("TOP-MARGIN") != null)
            {
                barcode.TopMargin = WebUtils.parseFloat(query.Get("TOP-MARGIN"), PDF417.DefaultTopMargin);           
            }
            if (query.Get("BOTTOM-MARGIN") != null)
            {
                barcode.BottomMargin = WebUtils.parseFloat(query.Get("BOTTOM-MARGIN"), PDF417.DefaultBottomMargin);
            }
            if (query.Get("RESOLUTION") != null)
            {
                // RESOLUTION must be a whole number, otherwise DefaultResolution applies.
                barcode.Resolution = WebUtils.parseInt(query.Get("RESOLUTION"), PDF417.DefaultResolution);
            }
            if (query.Get("ROTATE") != null)
            {
                // ROTATE goes through EnumUtil with DefaultRotate as its fallback.
                barcode.Rotate = EnumUtil.parseRotate(query.Get("ROTATE"), PDF417.DefaultRotate); 
            }

            // size
            if (query.Get("BARCODE-WIDTH") != null)
            {
                // Width and height are floats, each with its own default on failure.
                barcode.BarcodeWidth = WebUtils.parseFloat(query.Get("BARCODE-WIDTH"), PDF417.DefaultBarcodeWidth);
            }
            if (query.Get("BARCODE-HEIGHT") != null)
            {
                barcode.BarcodeHeight = WebUtils.parseFloat(query.Get("BARCODE-HEIGHT"), PDF417.DefaultBarcodeHeight);
            }

            // color
            if (query.Get("BACK-COLOR") != null) 
            {
                // Colors are hex digits without '#', for example 0000FF for blue. An unreadable
                // value yields the default color.
                barcode.BackColor = WebUtils.parseColor(query.Get("BACK-COLOR"), PDF417.DefaultBackColor);
            }
            if (query.Get("FORE-COLOR") != null)
            {
                barcode.ForeColor = WebUtils.parseColor(query.Get("FORE-COLOR"), PDF417.DefaultForeColor); 
            }

            return barcode;
        }

        /// <summary>
        /// Converts a PDF417 object to HTTP query string collection.
        /// </summary>
        public static NameValueCollection MakeHttpQueryString(PDF417 barcode)
        {
            // Every property is added regardless of value, so the result always carries the full
            // key set.
            NameValueCollection queryString = new NameValueCollection();

            // data
            queryString.Add("DATA", barcode.Data);
            // Booleans become "True" or "False", which parseBool reads back after lowercasing.
            queryString.Add("PROCESS-TILDE", barcode.ProcessTilde + "");
            // Enums are written as integers.
            queryString.Add("DATA-MODE", (int) barcode.DataMode + "");

            // encodation
            queryString.Add("ECL", (int) barcode.ECL + "");
            // Row and column counts are written with default integer formatting.
            queryString.Add("ROW-COUNT", barcode.RowCount + "");
            queryString.Add("COLUMN-COUNT", barcode.ColumnCount + "");

            // truncated
            queryString.Add("TRUNCATED", barcode.Truncated + "");

            // macro
            queryString.Add("MACRO", barcode.Macro + "");
            // All macro fields are written even when MACRO is false.
            queryString.Add("MACRO-SEGMENT-INDEX", barcode.MacroSegmentIndex + "");
            queryString.Add("MACRO-SEGMENT-COUNT", barcode.MacroSegmentCount + "");
            queryString.Add("MACRO-FILE-INDEX", barcode.MacroFileIndex + "");

            // image
            queryString.Add("IMAGE-FORMAT", WebUtils.convertImageFormat(barcode.ImageFormat));
            queryString.Add("AUTO-RESIZE", barcode.AutoResize + "");
            queryString.Add("BAR-ALIGNMENT", (int) barcode.BarAlignment + "");

            // uom
            queryString.Add("UOM", ((int) barcode.UOM) + "");
            queryString.Add("X", barcode.X + "");
            // XtoYRatio is written under X-Y-RATIO, the same key makePDF417 reads.
            queryString.Add("X-Y-RATIO", barcode.XtoYRatio + "");

            // margins
            queryString.Add("LEFT-MARGIN", barcode.LeftMargin + "");
            queryString.Add("RIGHT-MARGIN", barcode.RightMargin + "");
            queryString.Add("TOP-MARGIN", barcode.TopMargin + "");
            queryString.Add("BOTTOM-MARGIN", barcode.BottomMargin + "");
            queryString.Add("RESOLUTION", barcode.Resolution + "");
            // Rotate is written as its integer value.
            queryString.Add("ROTATE", ((int) barcode.Rotate) + "");

            // size
            queryString.Add("BARCODE-WIDTH", barcode.BarcodeWidth + "");
            queryString.Add("BARCODE-HEIGHT", barcode.BarcodeHeight + "");

            // color
            queryString.Add("BACK-COLOR", string.Format("{0:X2}{1:X2}{2:X2}", barcode.BackColor.R, barcode.BackColor.G, barcode.BackColor.B));
            // Colors are written as six uppercase hex digits in RGB order with alpha omitted. For
            // example Color.Red gives FF0000.
            queryString.Add("FORE-COLOR", string.Format("{0:X2}{1:X2}{2:X2}", barcode.ForeColor.R, barcode.ForeColor.G, barcode.ForeColor.B));

            // The caller receives a new collection it can extend or turn into a URL query.
            return queryString;
        }
    }
}
