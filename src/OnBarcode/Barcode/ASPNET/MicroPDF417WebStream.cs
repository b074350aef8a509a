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
        public static void drawBarcode(HttpRequest request, HttpResponse response)
        {
            MicroPDF417 micropdf417 = parseRequest(request);
            bool flag = false;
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
                flag = true;
            }
            else if (micropdf417.ImageFormat == ImageFormat.Bmp)
            {
                response.ContentType = "image/bmp";
            }
            else
            {
                micropdf417.ImageFormat = ImageFormat.Png;
                response.ContentType = "image/png";
                flag = true;
            }
            if (flag)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    response.Clear();
                    response.ContentType = "image/png";
                    micropdf417.drawBarcode(stream);
                    stream.WriteTo(response.OutputStream);
                    response.End();
                    return;
                }
            }
            micropdf417.drawBarcode(response.OutputStream);
            response.End();
        }

        private static MicroPDF417 parseRequest(HttpRequest request)
        {
            MicroPDF417 qr = new MicroPDF417();
            System.Collections.Specialized.NameValueCollection parameters = request.QueryString;
            if (parameters.Get("DATA") != null)
            {
                qr.Data = parameters.Get("DATA");
            }
            if (parameters.Get("PROCESS-TILDE") != null)
            {
                qr.ProcessTilde = WebUtils.parseBool(parameters.Get("PROCESS-TILDE"), MicroPDF417.DefaultProcessTilde);
            }
            if (parameters.Get("DATA-MODE") != null)
            {
                qr.DataMode = EnumUtil.parsePDF417DataMode(parameters.Get("DATA-MODE"), MicroPDF417.DefaultDataMode);
            }
            if (parameters.Get("VERSION") != null)
            {
                qr.Version = EnumUtil.parseMicroPDF417Version(parameters.Get("VERSION"), MicroPDF417.DefaultVersion);
            }
            if (parameters.Get("MACRO") != null)
            {
                qr.Macro = WebUtils.parseBool(parameters.Get("MACRO"), MicroPDF417.DefaultMacro);
            }
            if (parameters.Get("MACRO-SEGMENT-INDEX") != null)
            {
                qr.MacroSegmentIndex = WebUtils.parseInt(parameters.Get("MACRO-SEGMENT-INDEX"), MicroPDF417.DefaultMacroSegmentIndex);
            }
            if (parameters.Get("MACRO-SEGMENT-COUNT") != null)
            {
                qr.MacroSegmentCount = WebUtils.parseInt(parameters.Get("MACRO-SEGMENT-COUNT"), MicroPDF417.DefaultMacroSegmentCount);
            }
            if (parameters.Get("MACRO-FILE-INDEX") != null)
            {
                qr.MacroFileIndex = WebUtils.parseInt(parameters.Get("MACRO-FILE-INDEX"), MicroPDF417.DefaultMacroFileIndex);
            }
            if (parameters.Get("IMAGE-FORMAT") != null)
            {
                qr.ImageFormat = WebUtils.parseImageFormat(parameters.Get("IMAGE-FORMAT"), MicroPDF417.DefaultImageFormat);
            }
            if (parameters.Get("AUTO-RESIZE") != null)
            {
                qr.AutoResize = WebUtils.parseBool(parameters.Get("AUTO-RESIZE"), MicroPDF417.DefaultAutoResize);
            }
            if (parameters.Get("BAR-ALIGNMENT") != null)
            {
                qr.BarAlignment = (AlignmentHori) WebUtils.parseInt(parameters.Get("BAR-ALIGNMENT"), (int) MicroPDF417.DefaultBarAlignment);
            }
            if (parameters.Get("UOM") != null)
            {
                qr.UOM = EnumUtil.parseUnitOfMeasure(parameters.Get("UOM"), MicroPDF417.DefaultUOM);
            }
            if (parameters.Get("X") != null)
            {
                qr.X = WebUtils.parseFloat(parameters.Get("X"), MicroPDF417.DefaultX);
            }
            if (parameters.Get("X-Y-RATIO") != null)
            {
                qr.XtoYRatio = WebUtils.parseFloat(parameters.Get("X-Y-RATIO"), MicroPDF417.DefaultXtoYRatio);
            }
            if (parameters.Get("LEFT-MARGIN") != null)
            {
                qr.LeftMargin = WebUtils.parseFloat(parameters.Get("LEFT-MARGIN"), MicroPDF417.DefaultLeftMargin);
            }
            if (parameters.Get("RIGHT-MARGIN") != null)
            {
                qr.RightMargin = WebUtils.parseFloat(parameters.Get("RIGHT-MARGIN"), MicroPDF417.DefaultRightMargin);
            }
            if (parameters.Get("TOP-MARGIN") != null)
            {
                qr.TopMargin = WebUtils.parseFloat(parameters.Get("TOP-MARGIN"), MicroPDF417.DefaultTopMargin);
            }
            if (parameters.Get("BOTTOM-MARGIN") != null)
            {
                qr.BottomMargin = WebUtils.parseFloat(parameters.Get("BOTTOM-MARGIN"), MicroPDF417.DefaultBottomMargin);
            }
            if (parameters.Get("RESOLUTION") != null)
            {
                qr.Resolution = WebUtils.parseInt(parameters.Get("RESOLUTION"), MicroPDF417.DefaultResolution);
            }
            if (parameters.Get("ROTATE") != null)
            {
                qr.Rotate = EnumUtil.parseRotate(parameters.Get("ROTATE"), MicroPDF417.DefaultRotate);
            }
            if (parameters.Get("BARCODE-WIDTH") != null)
            {
                qr.BarcodeWidth = WebUtils.parseFloat(parameters.Get("BARCODE-WIDTH"), MicroPDF417.DefaultBarcodeWidth);
            }
            if (parameters.Get("BARCODE-HEIGHT") != null)
            {
                qr.BarcodeHeight = WebUtils.parseFloat(parameters.Get("BARCODE-HEIGHT"), MicroPDF417.DefaultBarcodeHeight);
            }
            if (parameters.Get("BACK-COLOR") != null)
            {
                qr.BackColor = WebUtils.parseColor(parameters.Get("BACK-COLOR"), MicroPDF417.DefaultBackColor);
            }
            if (parameters.Get("FORE-COLOR") != null)
            {
                qr.ForeColor = WebUtils.parseColor(parameters.Get("FORE-COLOR"), MicroPDF417.DefaultForeColor);
            }
            return qr;
        }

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
            http.Add("BACK-COLOR", string.Format("{0:X2}{1:X2}{2:X2}", barcode.BackColor.R, barcode.BackColor.G, barcode.BackColor.B));
            http.Add("FORE-COLOR", string.Format("{0:X2}{1:X2}{2:X2}", barcode.ForeColor.R, barcode.ForeColor.G, barcode.ForeColor.B));
            return http;
        }
    }
}
