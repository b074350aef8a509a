/*
 * Serves a QR code image straight into an ASP.NET response, so a page can point an image tag at a
 * handler URL. drawBarcode builds a QRCode from the request's query string with
 * createBarcodeByParam. It then picks the response content type from the chosen image format and
 * streams the rendered image. MakeHttpQueryString goes the other way: it turns a configured QRCode
 * into the same set of query keys that createBarcodeByParam reads, so the result can be put into a
 * URL and rebuilt on the server.
 */
using System;
using System.IO;

namespace OnBarcode.Barcode.ASPNET
{
    /// <summary>
    /// This provide the server for writing qrcode to server side stream. So that client could use html <img src="..."/> tag to embed
    /// png or other type barcode into the web page
    ///
    /// Prerequesite:
    ///     1. Must be used in ASP.NET only
    ///
    /// For example:
    ///   <img src="http://<servername>/QRCodeStream.axd?DATA=ABCDEFG" />
    /// 
    /// </summary>
    public class QRCodeWebStream
    {
        /// <summary>
        /// Writes the whole image and then calls response.End, so nothing placed after this call in
        /// the same request runs. The QRCode must be fully built before the format check, because
        /// the branch below depends on the ImageFormat that the query string selected.
        /// </summary>
        public static void drawBarcode(System.Web.HttpRequest request, System.Web.HttpResponse response)
        {
            QRCode qrcode = createBarcodeByParam(request);
            bool isPng = false;
            // 1. Normalize the content type.
            if (qrcode.ImageFormat == System.Drawing.Imaging.ImageFormat.Gif) {
                response.ContentType = "image/gif";
            } else if (qrcode.ImageFormat == System.Drawing.Imaging.ImageFormat.Jpeg) {
                response.ContentType = "image/jpeg";
            } else if (qrcode.ImageFormat == System.Drawing.Imaging.ImageFormat.Tiff) {
                response.ContentType = "image/tiff";
            } else if (qrcode.ImageFormat == System.Drawing.Imaging.ImageFormat.Png) {
                response.ContentType = "image/png";
                isPng = true;
            } else if (qrcode.ImageFormat == System.Drawing.Imaging.ImageFormat.Bmp) {
                response.ContentType = "image/bmp";
            } else { // No recognizable image format specified
                qrcode.ImageFormat = System.Drawing.Imaging.ImageFormat.Png;
                response.ContentType = "image/png";
                isPng = true;
            }

            // On the PNG path the image is rendered in full into a seekable in-memory buffer
            // first, and only then copied to the output. The other formats are drawn directly onto
            // response.OutputStream.
            if (isPng) { // Workaround the png buffer issue
                using (MemoryStream stream = new MemoryStream())
                {
                    // Clear drops anything already buffered in the response, including headers, so
                    // the content type is set again on the next line.
                    response.Clear();
                    response.ContentType = "image/png";
                    qrcode.drawBarcode(stream);
                    stream.WriteTo(response.OutputStream);
                    response.End();
                }
            } else {
                qrcode.drawBarcode(response.OutputStream);
                response.End();
            }
        }

        /// <summary>
        /// Starts from a QRCode with its own defaults and overrides only the properties whose key
        /// is present in the query string. An absent key leaves the property untouched. For a
        /// present key, each parser is also given the matching QRCode.Default value to use for that
        /// property.
        /// </summary>
        private static QRCode createBarcodeByParam(System.Web.HttpRequest request) {
            QRCode qrcode = new QRCode();
            System.Collections.Specialized.NameValueCollection queryString = request.QueryString;
            if (queryString.Get("DATA") != null) {
                qrcode.Data = queryString.Get("DATA");
            }
            if (queryString.Get("PROCESS-TILDE") != null) {
                qrcode.ProcessTilde = WebUtils.parseBool(queryString.Get("PROCESS-TILDE"), QRCode.DefaultProcessTilde);
            }
            if (queryString.Get("DATA-MODE") != null)
            {
                qrcode.DataMode = EnumUtil.parseQRCodeDataMode(queryString.Get("DATA-MODE"), QRCode.DefaultDataMode);
            }
            if (queryString.Get("ECL") != null) {
                qrcode.ECL = EnumUtil.parseQRCodeECL(queryString.Get("ECL"), QRCode.DefaultECL);
            }
            if (queryString.Get("ECI") != null) {
                qrcode.ECI = WebUtils.parseInt(queryString.Get("ECI"), QRCode.DefaultECI);
            }
            if (queryString.Get("FNC1") != null) {
                qrcode.FNC1 = EnumUtil.parseFNC1(queryString.Get("FNC1"), QRCode.DefaultFNC1);
            }
            if (queryString.Get("AI") != null) {
                qrcode.ApplicationIndicator = WebUtils.parseInt(queryString.Get("AI"), QRCode.DefaultApplicationIndicator);
            }
            if (queryString.Get("STRUCTURED-APPEND") != null) {
                qrcode.StructuredAppend = WebUtils.parseBool(queryString.Get("STRUCTURED-APPEND"), QRCode.DefaultStructuredAppend);
            }
            if (queryString.Get("SYMBOL-COUNT") != null) {
                qrcode.SymbolCount = WebUtils.parseInt(queryString.Get("SYMBOL-COUNT"), QRCode.DefaultSymbolCount);
            }
            if (queryString.Get("SYMBOL-INDEX") != null) {
                qrcode.SymbolIndex = WebUtils.parseInt(queryString.Get("SYMBOL-INDEX"), QRCode.DefaultSymbolIndex);
            }
            if (queryString.Get("PARITY") != null) {
                qrcode.Parity = WebUtils.parseInt(queryString.Get("PARITY"), QRCode.DefaultParity);
            }
            if (queryString.Get("IMAGE-FORMAT") != null) {
                qrcode.ImageFormat = WebUtils.parseImageFormat(queryString.Get("IMAGE-FORMAT"), QRCode.DefaultImageFormat);
            }
            if (queryString.Get("VERSION") != null) {
                qrcode.Version = EnumUtil.parseQRCodeVersion(queryString.Get("VERSION"), QRCode.DefaultVersion);
            }
            if (queryString.Get("AUTO-RESIZE") != null) {
                qrcode.AutoResize = WebUtils.parseBool(queryString.Get("AUTO-RESIZE"), QRCode.DefaultAutoResize);
            }
            // BAR-ALIGNMENT is read as a plain integer and cast to AlignmentHori. It must
            // therefore hold the enum's numeric value, as MakeHttpQueryString writes it, not the
            // member name.
            if (queryString.Get("BAR-ALIGNMENT") != null) {
                qrcode.BarAlignment = (AlignmentHori)WebUtils.parseInt(queryString.Get("BAR-ALIGNMENT"), (int)QRCode.DefaultBarAlignment);
            }
            if (queryString.Get("UOM") != null) {
                qrcode.UOM = EnumUtil.parseUnitOfMeasure(queryString.Get("UOM"), QRCode.DefaultUOM);
            }
            if (queryString.Get("X") != null) {
                qrcode.X = WebUtils.parseFloat(queryString.Get("X"), QRCode.DefaultX);
            }
            if (queryString.Get("LEFT-MARGIN") != null) {
                qrcode.LeftMargin = WebUtils.parseFloat(queryString.Get("LEFT-MARGIN"), QRCode.DefaultLeftMargin);
            }
            if (queryString.Get("RIGHT-MARGIN") != null) {
                qrcode.RightMargin = WebUtils.parseFloat(queryString.Get("RIGHT-MARGIN"), QRCode.DefaultRightMargin);
            }
            if (queryString.Get("TOP-MARGIN") != null) {
                qrcode.TopMargin = WebUtils.parseFloat(queryString.Get("TOP-MARGIN"), QRCode.DefaultTopMargin);
            }
            if (queryString.Get("BOTTOM-MARGIN") != null) {
                qrcode.BottomMargin = WebUtils.parseFloat(queryString.Get("BOTTOM-MARGIN"), QRCode.DefaultBottomMargin);
            }            
            if (queryString.Get("RESOLUTION") != null) {
                qrcode.Resolution = WebUtils.parseInt(queryString.Get("RESOLUTION"), QRCode.DefaultResolution);
            }
            if (queryString.Get("ROTATE") != null) {
                qrcode.Rotate = EnumUtil.parseRotate(queryString.Get("ROTATE"), QRCode.DefaultRotate);
            }            
            if (queryString.Get("BARCODE-WIDTH") != null) {
                qrcode.BarcodeWidth = WebUtils.parseFloat(queryString.Get("BARCODE-WIDTH"), QRCode.DefaultBarcodeWidth);
            }
            if (queryString.Get("BARCODE-HEIGHT") != null) {
                qrcode.BarcodeHeight = WebUtils.parseFloat(queryString.Get("BARCODE-HEIGHT"), QRCode.DefaultBarcodeHeight);
            }
            if (queryString.Get("BACK-COLOR") != null) {
                qrcode.BackColor = WebUtils.parseColor(queryString.Get("BACK-COLOR"), QRCode.DefaultBackColor);
            }
            if (queryString.Get("FORE-COLOR") != null) {
                qrcode.ForeColor = WebUtils.parseColor(queryString.Get("FORE-COLOR"), QRCode.DefaultForeColor);
            }            
            return qrcode;
        }

        /// <summary>
        /// Emits all 27 keys that createBarcodeByParam reads. Enums are written as their integer
        /// values and bools via ToString, as "True" or "False". Values are not URL-encoded here, so
        /// a caller that builds a URL from this collection must encode DATA and the other values
        /// itself.
        /// </summary>
        public static System.Collections.Specialized.NameValueCollection MakeHttpQueryString(QRCode barcode) {
            System.Collections.Specialized.NameValueCollection httpQueryString = new System.Collections.Specialized.NameValueCollection();
            httpQueryString.Add("DATA", barcode.Data);            
            httpQueryString.Add("PROCESS-TILDE", "" + barcode.ProcessTilde);
            httpQueryString.Add("DATA-MODE", "" + (int)barcode.DataMode);
            httpQueryString.Add("ECL", "" + (int)barcode.ECL);
            httpQueryString.Add("ECI", "" + barcode.ECI);
            httpQueryString.Add("FNC1", "" + (int)barcode.FNC1);
            httpQueryString.Add("AI", "" + barcode.ApplicationIndicator);
            httpQueryString.Add("STRUCTURED-APPEND", "" + barcode.StructuredAppend);
            httpQueryString.Add("SYMBOL-COUNT", "" + barcode.SymbolCount);
            httpQueryString.Add("SYMBOL-INDEX", "" + barcode.SymbolIndex);
            httpQueryString.Add("PARITY", "" + barcode.Parity);
            httpQueryString.Add("VERSION", "" + (int)barcode.Version);
            // Image format goes through WebUtils.convertImageFormat, so that
            // WebUtils.parseImageFormat on the server side can read it back.
            httpQueryString.Add("IMAGE-FORMAT", WebUtils.convertImageFormat(barcode.ImageFormat));
            httpQueryString.Add("AUTO-RESIZE", "" + barcode.AutoResize);
            httpQueryString.Add("BAR-ALIGNMENT", "" + (int)barcode.BarAlignment);
            httpQueryString.Add("UOM", "" + (int)barcode.UOM);
            httpQueryString.Add("X", "" + barcode.X);
            httpQueryString.Add("LEFT-MARGIN", "" + barcode.LeftMargin);
            httpQueryString.Add("RIGHT-MARGIN", "" + barcode.RightMargin);
            httpQueryString.Add("TOP-MARGIN", "" + barcode.TopMargin);
            httpQueryString.Add("BOTTOM-MARGIN", "" + barcode.BottomMargin);
            httpQueryString.Add("RESOLUTION", "" + barcode.Resolution);
            httpQueryString.Add("ROTATE", "" + (int)barcode.Rotate);
            httpQueryString.Add("BARCODE-WIDTH", "" + barcode.BarcodeWidth);
            httpQueryString.Add("BARCODE-HEIGHT", "" + barcode.BarcodeHeight);
            // Colors become six hex digits in R, G, B order, and alpha is dropped. For example,
            // R=255, G=0, B=128 gives "FF0080".
            httpQueryString.Add("BACK-COLOR", string.Format("{0:X2}{1:X2}{2:X2}", barcode.BackColor.R, barcode.BackColor.G, barcode.BackColor.B));
            httpQueryString.Add("FORE-COLOR", string.Format("{0:X2}{1:X2}{2:X2}", barcode.ForeColor.R, barcode.ForeColor.G, barcode.ForeColor.B));
            return httpQueryString;
        }
    }
}
