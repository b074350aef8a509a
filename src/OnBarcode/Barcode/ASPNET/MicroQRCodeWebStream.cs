/*
 * Serves Micro QR Code images over HTTP and builds matching request parameters. drawBarcode asks
 * makeMicroQRCode for a barcode populated from the query string, where each parameter is applied
 * only when present. It then derives the content type from the image format, turning any unlisted
 * format into PNG. PNG is drawn into memory before being copied to the response, while other
 * formats are drawn straight into it. MakeHttpQueryString goes the other way, writing every
 * property under the same names makeMicroQRCode reads.
 */
namespace OnBarcode.Barcode.ASPNET
{
    using System;
    using System.IO;
    using System.Collections.Specialized;
    using System.Drawing.Imaging;
    using System.Web;

    /// <summary>
    /// Supports building MicroQRCode barcode object as image response stream in ASP.NET application.
    /// </summary>
    public class MicroQRCodeWebStream
    {
        /// <summary>
        /// Writes MicroQRCode image to stream in ASP.NET Web application.
        /// </summary>
        public static void drawBarcode(HttpRequest request, HttpResponse response)
        {
            // Parameters missing from the query keep the new object's values. Present but
            // unreadable ones fall back to MicroQRCode defaults through the parse helpers.
            MicroQRCode microqrcode = makeMicroQRCode(request);
            bool isPNG = false;
            // Only Gif, Jpeg, Tiff, Png and Bmp keep their own content type. Any other format
            // drops to the last branch.
            if (microqrcode.ImageFormat == ImageFormat.Gif)
            {
                response.ContentType = "image/gif";
            }
            else if (microqrcode.ImageFormat == ImageFormat.Jpeg)
            {
                response.ContentType = "image/jpeg";
            }
            else if (microqrcode.ImageFormat == ImageFormat.Tiff)
            {
                response.ContentType = "image/tiff";
            }
            else if (microqrcode.ImageFormat == ImageFormat.Png)
            {
                response.ContentType = "image/png";
                isPNG = true;
            }
            else if (microqrcode.ImageFormat == ImageFormat.Bmp)
            {
                response.ContentType = "image/bmp";
            }
            else
            {
                // The barcode's format is changed as well as the header, so the bytes drawn match
                // the image/png content type.
                microqrcode.ImageFormat = ImageFormat.Png;
                response.ContentType = "image/png";
                isPNG = true;
            }
            if (isPNG)
            {
                // Pre-draw PNG image using MemoryStream first, since clearing buffer can not occur after
                // stream has been written, for if image drawing is failed (due to server restriction or bad Linux fonts e.g.),
                // 500 error code for Response would not be returned correctly.
                using (MemoryStream ms = new MemoryStream())
                {
                    // Clear runs before anything is drawn, and the content type is assigned again
                    // afterwards so it is in place when the bytes are written.
                    response.Clear();
                    response.ContentType = "image/png";
                    microqrcode.drawBarcode(ms);
                    ms.WriteTo(response.OutputStream);
                    // End sits inside the using block, so the MemoryStream is disposed however
                    // control leaves the block.
                    response.End();
                }
            }
            else
            {
                // gif, jpeg, tiff or bmp
                microqrcode.drawBarcode(response.OutputStream);
                // Non-PNG formats skip the in-memory step and are drawn directly into
                // OutputStream.
                response.End();
            }
        }

        /// <summary>
        /// Builds a MicroQRCode object with information extracted from the HTTP request object.
        /// </summary>
        private static MicroQRCode makeMicroQRCode(HttpRequest request)
        {
            // Starting from a fresh object means any parameter not in the query keeps that
            // object's initial value.
            MicroQRCode barcode = new MicroQRCode();

            // Only the query string is consulted, not form fields or cookies.
            NameValueCollection query = request.QueryString;

            // data
            if (query.Get("DATA") != null)
            {
                // DATA is taken as given, without parsing or trimming.
                barcode.Data = query.Get("DATA");
            }
            if (query.Get("PROCESS-TILDE") != null)
            {
                // Accepts t, true, f or false in any letter case. Any other text, including an
                // empty value, yields DefaultProcessTilde.
                barcode.ProcessTilde = WebUtils.parseBool(query.Get("PROCESS-TILDE"), MicroQRCode.DefaultProcessTilde);
            }
            if (query.Get("DATA-MODE") != null)
            {
                barcode.DataMode = EnumUtil.parseQRCodeDataMode(
                    query.Get("DATA-MODE"), MicroQRCode.DefaultDataMode);
            }

            // image
            if (query.Get("IMAGE-FORMAT") != null)
            {
                // An unrecognised name gives DefaultImageFormat. drawBarcode later turns any
                // format outside its five into PNG.
                barcode.ImageFormat = WebUtils.parseImageFormat(query.Get("IMAGE-FORMAT"), MicroQRCode.DefaultImageFormat); 
            }
            if (query.Get("VERSION") != null)
            {
                // VERSION is handed to EnumUtil with DefaultVersion as its fallback.
                barcode.Version = EnumUtil.parseMicroQRCodeVersion(query.Get("VERSION"), MicroQRCode.DefaultVersion);
            }
            if (query.Get("AUTO-RESIZE") != null)
            {
                barcode.AutoResize = WebUtils.parseBool(query.Get("AUTO-RESIZE"), MicroQRCode.DefaultAutoResize); 
            }
            if (query.Get("BAR-ALIGNMENT") != null)
            {
                // The number is cast straight to AlignmentHori. A C# enum cast does not require
                // the number to match a declared member.
                barcode.BarAlignment = (AlignmentHori) WebUtils.parseInt(query.Get("BAR-ALIGNMENT"), (int) MicroQRCode.DefaultBarAlignment);   
            }

            // uom
            if (query.Get("UOM") != null)
            {
                barcode.UOM = EnumUtil.parseUnitOfMeasure(query.Get("UOM"), MicroQRCode.DefaultUOM);
            }
            if (query.Get("X") != null)
            {
                // Floats are parsed with the current culture's number format, and an empty or
                // malformed value gives DefaultX.
                barcode.X = WebUtils.parseFloat(query.Get("X"), MicroQRCode.DefaultX);
            }
              
            if (query.Get("LEFT-MARGIN") != null)
            {
                barcode.LeftMargin = WebUtils.parseFloat(query.Get("LEFT-MARGIN"), MicroQRCode.DefaultLeftMargin);            
            }
            if (query.Get("RIGHT-MARGIN") != null)
            {
                barcode.RightMargin = WebUtils.parseFloat(query.Get("RIGHT-MARGIN"), MicroQRCode.DefaultRightMargin);
            }
            if (query.Get("TOP-MARGIN") != null)
            {
                barcode.TopMargin = WebUtils.parseFloat(query.Get("TOP-MARGIN"), MicroQRCode.DefaultTopMargin);           
            }
            if (query.Get("BOTTOM-MARGIN") != null)
            {
                barcode.BottomMargin = WebUtils.parseFloat(query.Get("BOTTOM-MARGIN"), MicroQRCode.DefaultBottomMargin);
            }
            if (query.Get("RESOLUTION") != null)
            {
                // RESOLUTION must be a whole number. For example "96.5" or an empty value falls
                // back to DefaultResolution.
                barcode.Resolution = WebUtils.parseInt(query.Get("RESOLUTION"), MicroQRCode.DefaultResolution);
            }
            if (query.Get("ROTATE") != null)
            {
                barcode.Rotate = EnumUtil.parseRotate(query.Get("ROTATE"), MicroQRCode.DefaultRotate); 
            }

            // size
            if (query.Get("BARCODE-WIDTH") != null)
            {
                barcode.BarcodeWidth = WebUtils.parseFloat(query.Get("BARCODE-WIDTH"), MicroQRCode.DefaultBarcodeWidth);
            }
            if (query.Get("BARCODE-HEIGHT") != null)
            {
                barcode.BarcodeHeight = WebUtils.parseFloat(query.Get("BARCODE-HEIGHT"), MicroQRCode.DefaultBarcodeHeight);
            }

            // color
            if (query.Get("BACK-COLOR") != null) 
            {
                // Colors are expected as hex digits without '#', for example FF0000 for red.
                // parseColor adds the '#' itself.
                barcode.BackColor = WebUtils.parseColor(query.Get("BACK-COLOR"), MicroQRCode.DefaultBackColor);
            }
            if (query.Get("FORE-COLOR") != null)
            {
                barcode.ForeColor = WebUtils.parseColor(query.Get("FORE-COLOR"), MicroQRCode.DefaultForeColor); 
            }

            return barcode;
        }

        /// <summary>
        /// Converts a MicroQRCode object to HTTP query string collection.
        /// </summary>
        public static NameValueCollection MakeHttpQueryString(MicroQRCode barcode)
        {
            // Every property is written, including those still at their defaults, so the
            // collection always holds the full set of keys.
            NameValueCollection queryString = new NameValueCollection();

            // data
            queryString.Add("DATA", barcode.Data);
            // Concatenation gives "True" or "False". parseBool lowercases before comparing, so it
            // reads these back.
            queryString.Add("PROCESS-TILDE", barcode.ProcessTilde + "");
            // Enum properties are written as their integer values rather than their names.
            queryString.Add("DATA-MODE", (int) barcode.DataMode + "");

            // encodation
            queryString.Add("VERSION", (int) barcode.Version + "");

            // image
            queryString.Add("IMAGE-FORMAT", WebUtils.convertImageFormat(barcode.ImageFormat));
            queryString.Add("AUTO-RESIZE", barcode.AutoResize + "");
            queryString.Add("BAR-ALIGNMENT", (int) barcode.BarAlignment + "");

            // uom
            queryString.Add("UOM", ((int)barcode.UOM) + "");
            // Float text uses default formatting under the current culture.
            queryString.Add("X", barcode.X + "");

            // margins
            queryString.Add("LEFT-MARGIN", barcode.LeftMargin + "");
            queryString.Add("RIGHT-MARGIN", barcode.RightMargin + "");
            queryString.Add("TOP-MARGIN", barcode.TopMargin + "");
            queryString.Add("BOTTOM-MARGIN", barcode.BottomMargin + "");
            queryString.Add("RESOLUTION", barcode.Resolution + "");
            queryString.Add("ROTATE", ((int) barcode.Rotate) + "");

            // size
            queryString.Add("BARCODE-WIDTH", barcode.BarcodeWidth + "");
            queryString.Add("BARCODE-HEIGHT", barcode.BarcodeHeight + "");

            // color
            queryString.Add("BACK-COLOR", string.Format("{0:X2}{1:X2}{2:X2}", barcode.BackColor.R, barcode.BackColor.G, barcode.BackColor.B));
            // Both colors become six uppercase hex digits in RGB order, with alpha dropped. For
            // example Color.Red gives FF0000, and parseColor turns that into #FF0000.
            queryString.Add("FORE-COLOR", string.Format("{0:X2}{1:X2}{2:X2}", barcode.ForeColor.R, barcode.ForeColor.G, barcode.ForeColor.B));

            return queryString;
        }
    }
}
