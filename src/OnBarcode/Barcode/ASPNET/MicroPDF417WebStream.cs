/*
 * Serves the MicroPDF417 image requested by the URL that MicroPDF417WebForm builds, and supplies
 * the name/value pairs that form puts in its img URL. MakeHttpQueryString turns a barcode's
 * settings into named text values. parseRequest reverses this: it starts from a fresh MicroPDF417
 * and overrides only the settings whose keys are present. drawBarcode sets the response content
 * type from the chosen image format, writes the image into the response and ends the request. Keys
 * must match exactly on both sides, because a key missing from the request simply leaves that
 * setting at its default.
 */
namespace OnBarcode.Barcode.ASPNET
{
    using OnBarcode.Barcode;
    using System;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Web;
    using System.Web.UI;

    public class MicroPDF417WebStream
    {
        /// <summary>
        /// Ends the response with HttpResponse.End, so nothing more is sent for this request and
        /// code after the call does not run.
        /// </summary>
        public static void drawBarcode(HttpRequest request, HttpResponse response)
        {
            MicroPDF417 micropdf417 = parseRequest(request);
            bool isPNG = false;
            // Each listed format gets its MIME type; for example, an IMAGE-FORMAT that parses to
            // Jpeg yields image/jpeg. Any other format, such as Icon or Emf, reaches the last
            // branch.
            if (micropdf417.ImageFormat == ImageFormat.Gif)
            {
                response.ContentType = "image/gif";
            }
            else if (micropdf417.ImageFormat == ImageFormat.Jpeg)
            {
                response.ContentType = "image/jpeg";
            }
            else if (micropdf417.ImageFormat == ImageFormat.Tiff)
            {
                response.ContentType = "image/tiff";
            }
            else if (micropdf417.ImageFormat == ImageFormat.Png)
            {
                response.ContentType = "image/png";
                isPNG = true;
            }
            else if (micropdf417.ImageFormat == ImageFormat.Bmp)
            {
                response.ContentType = "image/bmp";
            }
            else
            {
                // The format is reset to Png as well, so the bytes drawn match the image/png
                // header.
                micropdf417.ImageFormat = ImageFormat.Png;
                response.ContentType = "image/png";
                isPNG = true;
            }
            // PNG output is drawn into a MemoryStream and then copied to the response, while the
            // other formats are drawn straight onto response.OutputStream.
            if (isPNG)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    // Clear discards both buffered content and headers, which resets the content
                    // type. That is why the type is set again on the next line, before the image
                    // bytes are written.
                    response.Clear();
                    response.ContentType = "image/png";
                    micropdf417.drawBarcode(stream);
                    stream.WriteTo(response.OutputStream);
                    // End stops the request here; the using block still disposes the buffer as
                    // control leaves it.
                    response.End();
                    return;
                }
            }
            // Clear is called only on the PNG path, so for these formats any output and headers
            // already buffered are kept ahead of the image.
            micropdf417.drawBarcode(response.OutputStream);
            response.End();
        }

        /// <summary>
        /// Builds a barcode from the query string. NameValueCollection.Get returns null for an
        /// absent key, so each setting is touched only when its key exists, and each parse helper
        /// is also passed the matching MicroPDF417 default. A request with no query string
        /// therefore yields a barcode in MicroPDF417's constructor state.
        /// </summary>
        private static MicroPDF417 parseRequest(HttpRequest request)
        {
            MicroPDF417 barcode = new MicroPDF417();
            System.Collections.Specialized.NameValueCollection parameters = request.QueryString;
            if (parameters.Get("DATA") != null)
            {
                // Used as given. The request's query string collection has already URL-decoded the
                // value, so "a+b%26c" arrives as "a b&c".
                barcode.Data = parameters.Get("DATA");
            }
            if (parameters.Get("PROCESS-TILDE") != null)
            {
                barcode.ProcessTilde = WebUtils.parseBool(parameters.Get("PROCESS-TILDE"), MicroPDF417.DefaultProcessTilde);
            }
            if (parameters.Get("DATA-MODE") != null)
            {
                barcode.DataMode = EnumUtil.parsePDF417DataMode(parameters.Get("DATA-MODE"), MicroPDF417.DefaultDataMode);
            }
            if (parameters.Get("VERSION") != null)
            {
                barcode.Version = EnumUtil.parseMicroPDF417Version(parameters.Get("VERSION"), MicroPDF417.DefaultVersion);
            }
            if (parameters.Get("MACRO") != null)
            {
                barcode.Macro = WebUtils.parseBool(parameters.Get("MACRO"), MicroPDF417.DefaultMacro);
            }
            if (parameters.Get("MACRO-SEGMENT-INDEX") != null)
            {
                barcode.MacroSegmentIndex = WebUtils.parseInt(parameters.Get("MACRO-SEGMENT-INDEX"), MicroPDF417.DefaultMacroSegmentIndex);
            }
            if (parameters.Get("MACRO-SEGMENT-COUNT") != null)
            {
                barcode.MacroSegmentCount = WebUtils.parseInt(parameters.Get("MACRO-SEGMENT-COUNT"), MicroPDF417.DefaultMacroSegmentCount);
            }
            if (parameters.Get("MACRO-FILE-INDEX") != null)
            {
                barcode.MacroFileIndex = WebUtils.parseInt(parameters.Get("MACRO-FILE-INDEX"), MicroPDF417.DefaultMacroFileIndex);
            }
            if (parameters.Get("IMAGE-FORMAT") != null)
            {
                barcode.ImageFormat = WebUtils.parseImageFormat(parameters.Get("IMAGE-FORMAT"), MicroPDF417.DefaultImageFormat);
            }
            if (parameters.Get("AUTO-RESIZE") != null)
            {
                barcode.AutoResize = WebUtils.parseBool(parameters.Get("AUTO-RESIZE"), MicroPDF417.DefaultAutoResize);
            }
            if (parameters.Get("BAR-ALIGNMENT") != null)
            {
                // BAR-ALIGNMENT travels as the enum's integer value, so it is read with parseInt
                // and cast back to AlignmentHori.
                barcode.BarAlignment = (AlignmentHori) WebUtils.parseInt(parameters.Get("BAR-ALIGNMENT"), (int) MicroPDF417.DefaultBarAlignment);
            }
            if (parameters.Get("UOM") != null)
            {
                barcode.UOM = EnumUtil.parseUnitOfMeasure(parameters.Get("UOM"), MicroPDF417.DefaultUOM);
            }
            if (parameters.Get("X") != null)
            {
                barcode.X = WebUtils.parseFloat(parameters.Get("X"), MicroPDF417.DefaultX);
            }
            if (parameters.Get("X-Y-RATIO") != null)
            {
                barcode.XtoYRatio = WebUtils.parseFloat(parameters.Get("X-Y-RATIO"), MicroPDF417.DefaultXtoYRatio);
            }
            if (parameters.Get("LEFT-MARGIN") != null)
            {
                barcode.LeftMargin = WebUtils.parseFloat(parameters.Get("LEFT-MARGIN"), MicroPDF417.DefaultLeftMargin);
            }
            if (parameters.Get("RIGHT-MARGIN") != null)
            {
                barcode.RightMargin = WebUtils.parseFloat(parameters.Get("RIGHT-MARGIN"), MicroPDF417.DefaultRightMargin);
            }
            if (parameters.Get("TOP-MARGIN") != null)
            {
                barcode.TopMargin = WebUtils.parseFloat(parameters.Get("TOP-MARGIN"), MicroPDF417.DefaultTopMargin);
            }
            if (parameters.Get("BOTTOM-MARGIN") != null)
            {
                barcode.BottomMargin = WebUtils.parseFloat(parameters.Get("BOTTOM-MARGIN"), MicroPDF417.DefaultBottomMargin);
            }
            if (parameters.Get("RESOLUTION") != null)
            {
                barcode.Resolution = WebUtils.parseInt(parameters.Get("RESOLUTION"), MicroPDF417.DefaultResolution);
            }
            if (parameters.Get("ROTATE") != null)
            {
                barcode.Rotate = EnumUtil.parseRotate(parameters.Get("ROTATE"), MicroPDF417.DefaultRotate);
            }
            if (parameters.Get("BARCODE-WIDTH") != null)
            {
                barcode.BarcodeWidth = WebUtils.parseFloat(parameters.Get("BARCODE-WIDTH"), MicroPDF417.DefaultBarcodeWidth);
            }
            if (parameters.Get("BARCODE-HEIGHT") != null)
            {
                barcode.BarcodeHeight = WebUtils.parseFloat(parameters.Get("BARCODE-HEIGHT"), MicroPDF417.DefaultBarcodeHeight);
            }
            if (parameters.Get("BACK-COLOR") != null)
            {
                barcode.BackColor = WebUtils.parseColor(parameters.Get("BACK-COLOR"), MicroPDF417.DefaultBackColor);
            }
            if (parameters.Get("FORE-COLOR") != null)
            {
                barcode.ForeColor = WebUtils.parseColor(parameters.Get("FORE-COLOR"), MicroPDF417.DefaultForeColor);
            }
            return barcode;
        }

        /// <summary>
        /// Always adds the same 24 keys in a fixed order, whatever the settings, so the query
        /// string built from it is never empty. Enums are written as their integer values, and
        /// bools and numbers use their default string conversion; for example, ProcessTilde true
        /// becomes "True" and Resolution 72 becomes "72".
        /// </summary>
        public static System.Collections.Specialized.NameValueCollection MakeHttpQueryString(MicroPDF417 barcode)
        {
            System.Collections.Specialized.NameValueCollection http = new System.Collections.Specialized.NameValueCollection();
            http.Add("DATA", barcode.Data);
            http.Add("PROCESS-TILDE", barcode.ProcessTilde + "");
            http.Add("DATA-MODE", (int) barcode.DataMode + "");
            http.Add("VERSION", (int) barcode.Version + "");
            http.Add("MACRO", barcode.Macro + "");
            http.Add("MACRO-SEGMENT-INDEX", barcode.MacroSegmentIndex + "");
            http.Add("MACRO-SEGMENT-COUNT", barcode.MacroSegmentCount + "");
            http.Add("MACRO-FILE-INDEX", barcode.MacroFileIndex + "");
            http.Add("IMAGE-FORMAT", WebUtils.convertImageFormat(barcode.ImageFormat));
            http.Add("AUTO-RESIZE", barcode.AutoResize + "");
            http.Add("BAR-ALIGNMENT", (int) barcode.BarAlignment + "");
            http.Add("UOM", (int) barcode.UOM + "");
            http.Add("X", barcode.X + "");
            http.Add("X-Y-RATIO", barcode.XtoYRatio + "");
            http.Add("LEFT-MARGIN", barcode.LeftMargin + "");
            http.Add("RIGHT-MARGIN", barcode.RightMargin + "");
            http.Add("TOP-MARGIN", barcode.TopMargin + "");
            http.Add("BOTTOM-MARGIN", barcode.BottomMargin + "");
            http.Add("RESOLUTION", barcode.Resolution + "");
            http.Add("ROTATE", (int) barcode.Rotate + "");
            http.Add("BARCODE-WIDTH", barcode.BarcodeWidth + "");
            http.Add("BARCODE-HEIGHT", barcode.BarcodeHeight + "");
            // Colors become six uppercase hex digits, two per channel, red first: R=255, G=0, B=16
            // gives "FF0010". Alpha is not written.
            http.Add("BACK-COLOR", string.Format("{0:X2}{1:X2}{2:X2}", barcode.BackColor.R, barcode.BackColor.G, barcode.BackColor.B));
            http.Add("FORE-COLOR", string.Format("{0:X2}{1:X2}{2:X2}", barcode.ForeColor.R, barcode.ForeColor.G, barcode.ForeColor.B));
            return http;
        }
    }
}
