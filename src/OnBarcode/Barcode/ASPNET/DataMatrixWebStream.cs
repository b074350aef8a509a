/*
 * Serves a Data Matrix image over HTTP and turns a barcode's settings into query parameters.
 * drawBarcode builds a DataMatrix from the request query string through makeBarcode, picks the
 * response content type from its image format, writes the image and ends the response.
 * MakeHttpQueryString produces the same parameter names that makeBarcode reads, so its output can
 * feed a URL for drawBarcode.
 */
using System;
using System.Collections.Specialized;
using System.Web;
using System.Drawing.Imaging;
using System.IO;

namespace OnBarcode.Barcode.ASPNET
{

    public class DataMatrixWebStream
    {
        /// <summary>
        /// Draw the barcode based on http request and response
        /// 
        /// Markup File: <br/>
        /// <pre>
        /// &lt;form id="form1" runat="server"&gt;
	    ///    &lt;div align="center"&gt;
		///        &lt;img id="img1" name="img1" runat="server" src="DmWebStream.aspx?DATA=ABC2341234567"/&gt;
			///       &lt;p/&gt;
			///       &lt;img id="img2" name="img2" runat="server" src="DmWebStream.aspx?DATA-MODE=3&amp;FORMAT-MODE=3&amp;IMAGE-FORMAT=5"/&gt;
			///       &lt;p/&gt;
			///       &lt;img id="img4" name="img4" runat="server" src="DmWebStream.aspx?DATA=1Z12345675360&amp;BAR-ALIGNMENT=2&amp;AI=420&amp;IMAGE-FORMAT=5"/&gt;
			///       &lt;p/&gt;
			///       &lt;img id="img5" name="img5" runat="server" src="DmWebStream.aspx?FNC1=1&amp;DMSTD=abc123456789123456789123456789123456"/&gt;
		///    &lt;/div&gt;
		/// &lt;/form&gt;
		/// </pre>		
        /// Code File: <br/>
        /// <pre>
        /// void Page_Load(object sender, EventArgs e)
        /// {
        ///     DataMatrixWebStream.drawBarcode(Request, Response);
        /// }
        /// </pre>
        /// </summary>
        /// <param name="request">HTTP request for draw barcode</param>
        /// <param name="response">HTTP response for display barcode</param>
        public static void drawBarcode(HttpRequest request, HttpResponse response)
        {
        	DataMatrix barcode = DataMatrixWebStream.makeBarcode(request);
        	
            // Set for PNG only: that format is rendered into a memory buffer and copied to the
            // response, while the other formats are drawn straight onto the output stream.
            bool paintPNG = false;
            if (barcode.ImageFormat == ImageFormat.Gif)
            {
                response.ContentType = "image/gif";
            }
            else if (barcode.ImageFormat == ImageFormat.Jpeg)
            {
                response.ContentType = "image/jpeg";
            }
            else if (barcode.ImageFormat == ImageFormat.Tiff)
            {
                response.ContentType = "image/tiff";
            }
            else if (barcode.ImageFormat == ImageFormat.Png)
            {
                response.ContentType = "image/png";
                paintPNG = true;
            }
            else if (barcode.ImageFormat == ImageFormat.Bmp)
            {
                response.ContentType = "image/bmp";
            }
            else
            {
                // Any format not listed falls back to PNG, and the barcode's own format is changed
                // too, so the rendered bytes match the content type.
                barcode.ImageFormat = ImageFormat.Png;
                response.ContentType = "image/png";
                paintPNG = true;
            }

            if (paintPNG)
            {
                // The buffer is disposed when the using block exits, after its contents have been
                // written to the response.
                using (MemoryStream pngStream = new MemoryStream())
                {
                    // Clear discards output already buffered for the page, so the response carries
                    // only the image bytes; the content type is set again afterwards.
                    response.Clear();
                    response.ContentType = "image/png";
                    barcode.drawBarcode(pngStream);
                    pngStream.WriteTo(response.OutputStream);
                    // End flushes the image and stops the page from running further, so code after
                    // drawBarcode in Page_Load does not execute.
                    response.End();
                }
            }
            else
            {
                // Non-PNG formats are written straight to the output stream without clearing what
                // the page has already buffered.
                barcode.drawBarcode(response.OutputStream);
                response.End();
            }
        }

        /// <summary>
        /// Starts from a new DataMatrix and overrides only the properties whose parameter is
        /// present. Each parse helper receives the matching DataMatrix default as its second
        /// argument, and keys not listed here are ignored.
        /// </summary>
        private static DataMatrix makeBarcode(HttpRequest request)
        {
        	DataMatrix barcode = new DataMatrix();
            NameValueCollection query = request.QueryString;
            if (query.Get ("DATA") != null) {
        		// DATA is taken as the raw string, with no parsing.
        		barcode.Data = query.Get ("DATA");
        	}
            if (query.Get ("PROCESS-TILDE") != null) {
        		barcode.ProcessTilde = WebUtils.parseBool(query.Get("PROCESS-TILDE"), DataMatrix.DefaultProcessTilde);
        	}
            if (query.Get("DATA-MODE") != null) {
        		// Enum-valued parameters such as DATA-MODE and FORMAT-MODE go through EnumUtil;
        		// integers, floats, booleans, colors and the image format go through WebUtils.
        		barcode.DataMode = EnumUtil.parseDataMatrixDataMode (query.Get("DATA-MODE"), 
        		                                                     DataMatrix.DefaultDataMode);
        	}
            if (query.Get("FORMAT-MODE") != null) {
        		barcode.FormatMode = EnumUtil.parseDataMatrixFormatMode (query.Get("FORMAT-MODE"), DataMatrix.DefaultFormatMode);
        	}
            if (query.Get("FNC1") != null) {
        		barcode.FNC1 = EnumUtil.parseFNC1(query.Get("FNC1"), DataMatrix.DefaultFNC1);
        	}
            if (query.Get("AI") != null) {
        		barcode.ApplicationIndicator = WebUtils.parseInt(query.Get("AI"), DataMatrix.DefaultApplicationIndicator);
        	}
            if (query.Get("STRUCTURED-APPEND") != null) {
        		barcode.StructuredAppend = WebUtils.parseBool(query.Get("STRUCTURED-APPEND"), DataMatrix.DefaultStructureAppend);
        	}
        	if (query.Get("SYMBOL-COUNT") != null) {
        		barcode.SymbolCount = WebUtils.parseInt(query.Get("SYMBOL-COUNT"), DataMatrix.DefaultSymbolCount);
        	}
            if (query.Get("SYMBOL-INDEX") != null) {
        		barcode.SymbolIndex = WebUtils.parseInt(query.Get("SYMBOL-INDEX"), DataMatrix.DefaultSymbolIndex);
        	}
            if (query.Get("FILE-ID") != null) {
            	barcode.FileId = WebUtils.parseInt(query.Get("FILE-ID"), DataMatrix.DefaultFileId);
            }
            // ========================== properties for paint ==========================
            if (query.Get("IMAGE-FORMAT") != null) {
        		barcode.ImageFormat = WebUtils.parseImageFormat(query.Get("IMAGE-FORMAT"), DataMatrix.DefaultImageFormat);
        	}
            if (query.Get("AUTO-RESIZE") != null) {
        		barcode.AutoResize = WebUtils.parseBool(query.Get("AUTO-RESIZE"),DataMatrix.DefaultAutoResize);
        	}
            if (query.Get("BAR-ALIGNMENT") != null) {
        		// BAR-ALIGNMENT is read as an integer and cast to AlignmentHori, so
        		// BAR-ALIGNMENT=2 selects the member with value 2.
        		barcode.BarAlignment = (OnBarcode.Barcode.AlignmentHori)WebUtils.parseInt
        			(query.Get("BAR-ALIGNMENT"), (int)DataMatrix.DefaultBarAlignment);
        	}
            
            // ========================== properties for paint ==========================
            if (query.Get("UOM") != null) {
        		barcode.UOM = EnumUtil.parseUnitOfMeasure (query.Get("UOM"),DataMatrix.DefaultUOM);
        	}
            if (query.Get("X") != null) {
        		barcode.X = WebUtils.parseFloat (query.Get("X"), DataMatrix.DefaultX);
        	}
            if (query.Get("LEFT-MARGIN") != null) {
        		barcode.LeftMargin = WebUtils.parseFloat (query.Get("LEFT-MARGIN"), DataMatrix.DefaultLeftMargin);
        	}
            if (query.Get("RIGHT-MARGIN") != null) {
        		barcode.RightMargin = WebUtils.parseFloat(query.Get("RIGHT-MARGIN"), DataMatrix.DefaultRightMargin);
        	}
            if (query.Get("TOP-MARGIN") != null) {
        		barcode.TopMargin = WebUtils.parseFloat(query.Get("TOP-MARGIN"), DataMatrix.DefaultTopMargin);
        	}
            if (query.Get("BOTTOM-MARGIN") != null) {
        		barcode.BottomMargin = WebUtils.parseFloat(query.Get("BOTTOM-MARGIN"),DataMatrix.DefaultBottomMargin);
        	}
            if (query.Get("RESOLUTION") != null) {
        		// RESOLUTION is read as an integer, while X, the margins and the barcode size are
        		// read as floats.
        		barcode.Resolution = WebUtils.parseInt(query.Get("RESOLUTION"),DataMatrix.DefaultResolution);
        	}
            if (query.Get("ROTATE") != null) {
        		barcode.Rotate = EnumUtil.parseRotate (query.Get("ROTATE"),DataMatrix.DefaultRotate);
        	}
            if (query.Get("BARCODE-WIDTH") != null) {
        		barcode.BarcodeWidth = WebUtils.parseFloat(query.Get("BARCODE-WIDTH"),DataMatrix.DefaultBarcodeWidth);
        	}
            if (query.Get("BARCODE-HEIGHT") != null) {
        		barcode.BarcodeHeight = WebUtils.parseFloat(query.Get("BARCODE-HEIGHT"),DataMatrix.DefaultBarcodeHeight);
        	}
            if (query.Get("BACK-COLOR") != null) {
        		// Colors are parsed by WebUtils.parseColor; MakeHttpQueryString writes them back
        		// as six hex digits.
        		barcode.BackColor = WebUtils.parseColor(query.Get("BACK-COLOR"),DataMatrix.DefaultBackColor);
        	}
            if (query.Get("FORE-COLOR") != null) {
        		barcode.ForeColor = WebUtils.parseColor(query.Get("FORE-COLOR"),DataMatrix.DefaultForeColor);
        	}
            // Returned even when no parameter was given, in which case every property keeps what
            // new DataMatrix() set.
            return barcode;
        }

        /// <summary>
        /// Convert barcode to http query string.
        /// </summary>
        /// <param name="barcode">Barcode instance</param>
        /// <returns>The http query string. The key is the http query parameter name, not the barcode property name.</returns>
        public static NameValueCollection MakeHttpQueryString(DataMatrix barcode)
        {
        	// Every property is added, not just those that differ from the defaults. Enums are
        	// written as their integer values and numbers through default string conversion, which
        	// formats floats with the current culture.
        	NameValueCollection queryString = new NameValueCollection ();
        	// Data is added as it stands, so a null Data gives a null value under this key.
        	queryString.Add ("DATA", barcode.Data);
        	// Booleans become the text of bool.ToString, "True" or "False".
        	queryString.Add ("PROCESS-TILDE", barcode.ProcessTilde + "");
        	queryString.Add ("DATA-MODE", (int)barcode.DataMode + "");
        	queryString.Add ("FORMAT-MODE", (int)barcode.FormatMode + "");
        	queryString.Add ("FNC1", (int)barcode.FNC1 + "");
        	queryString.Add ("AI", barcode.ApplicationIndicator + "");
        	queryString.Add ("STRUCTURED-APPEND", barcode.StructuredAppend + "");
        	queryString.Add ("SYMBOL-COUNT", barcode.SymbolCount + "");
        	queryString.Add ("SYMBOL-INDEX", barcode.SymbolIndex + "");
        	queryString.Add ("FILE-ID", barcode.FileId + "");
            // The image format is converted by WebUtils.convertImageFormat instead of plain string
            // conversion.
            queryString.Add("IMAGE-FORMAT", WebUtils.convertImageFormat(barcode.ImageFormat));
        	queryString.Add ("AUTO-RESIZE", barcode.AutoResize + "");
        	queryString.Add ("BAR-ALIGNMENT", (int)barcode.BarAlignment + "");
        	queryString.Add ("UOM", (int)barcode.UOM + "");
        	queryString.Add ("X", barcode.X + "");
        	queryString.Add ("LEFT-MARGIN", barcode.LeftMargin + "");
        	queryString.Add ("RIGHT-MARGIN", barcode.RightMargin + "");
        	queryString.Add ("TOP-MARGIN", barcode.TopMargin + "");
        	queryString.Add ("BOTTOM-MARGIN", barcode.BottomMargin + "");
        	queryString.Add ("RESOLUTION", barcode.Resolution + "");
        	queryString.Add ("ROTATE", (int)barcode.Rotate + "");
        	queryString.Add ("BARCODE-WIDTH", barcode.BarcodeWidth + "");
        	queryString.Add ("BARCODE-HEIGHT", barcode.BarcodeHeight + "");
        	// Colors are written as RRGGBB in uppercase hex with alpha dropped; R=255, G=0, B=128
        	// gives "FF0080".
        	queryString.Add ("BACK-COLOR", string.Format("{0:X2}{1:X2}{2:X2}", barcode.BackColor.R, barcode.BackColor.G, barcode.BackColor.B));
        	queryString.Add ("FORE-COLOR", string.Format("{0:X2}{1:X2}{2:X2}", barcode.ForeColor.R, barcode.ForeColor.G, barcode.ForeColor.B));
            return queryString; 
        }

    }
}
