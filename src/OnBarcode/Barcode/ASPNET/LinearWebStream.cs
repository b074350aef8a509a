/*
 * Serves barcode images over HTTP by turning a request's query string into a configured Linear
 * object and streaming the rendered image back, and can build the matching query parameters from
 * an existing Linear. drawBarcode calls parseBarcodeFromRequest first, picks the response content
 * type from the resulting Format, then renders into the response and ends it.
 * MakeHttpParametersString writes the same keys that parseBarcodeFromRequest reads, so a
 * collection it produces can be put into a URL and read back by drawBarcode.
 */
using System;
using System.IO;
using System.Web;
using System.Collections.Specialized;
using System.Drawing.Imaging;
using OnBarcode.Barcode;
namespace OnBarcode.Barcode.ASPNET

{
	/// <summary>
	/// Serves a Linear barcode image built from query-string settings, in the image format those
	/// settings select.
	/// </summary>
	public class LinearWebStream
	{
		/// <summary>
		/// Both branches below finish with response.End, so nothing a caller tries to write to this
		/// response afterwards reaches the client.
		/// </summary>
		public static void drawBarcode(HttpRequest request, HttpResponse response)
		{
			// Parsing comes first because the content-type choice below depends on the Format the
			// request selected.
			Linear barcode = parseBarcodeFromRequest(request);
			// A Format not listed here falls back to PNG.
			bool ispng=false;
			//Gif, jpeg, tiff, image formats
			if(barcode.Format ==  ImageFormat.Gif) {
				//gif Format
				response.ContentType = "image/gif";
			} else if(barcode.Format ==  ImageFormat.Jpeg) {
				//jpeg Format
				response.ContentType = "image/jpeg";
			} else if(barcode.Format ==  ImageFormat.Tiff) {
				//tiff Format
				response.ContentType = "image/tiff";
			} else if(barcode.Format ==  ImageFormat.Png) {
				//Png Format
				response.ContentType = "image/png";
				// Only PNG takes the buffered path below; every other listed format is rendered
				// straight into the output stream.
				ispng=true;
			} else if(barcode.Format ==  ImageFormat.Bmp) {
				//bmp Format
				response.ContentType = "image/bmp";
			} else {
				//autSelect PNg Format
				barcode.Format =  ImageFormat.Png;
                // Format is reset as well as the header, so the bytes drawBarcode renders match
                // the image/png content type.
                response.ContentType = "image/png";
				ispng=true;
			}

			// PNG is first rendered into a MemoryStream and then copied out, so its output is
			// written to the client in one piece. response.End then stops the request after the
			// image.
			if(ispng==true) {
				//save the answer to a MemoryStream and push is from there
				using(MemoryStream ms = new MemoryStream()) {
					// Clear discards any output already buffered in the response, so the image
					// bytes are the only body content.
					response.Clear();
					// ContentType is set again after Clear so the PNG header stays in place for
					// the bytes that follow.
					response.ContentType = "image/png";
					barcode.drawBarcode(ms);
					// MemoryStream.WriteTo copies the whole buffer whatever its Position is, so
					// the stream does not need rewinding after drawing.
					ms.WriteTo(response.OutputStream);
					response.End();
				}
			} else {
				//Just push the bitmap-stream to the client
				barcode.drawBarcode(response.OutputStream);
				response.End();
			}
		}

		/// <summary>
		/// Only parameters that are present override the Linear defaults. Parse failures fall back
		/// to the matching Default value passed in.
		/// </summary>
		private static Linear parseBarcodeFromRequest(HttpRequest request)
		{
			// Starts from Linear's own defaults; a key missing from the query string leaves that
			// property untouched.
			Linear barcode = new Linear();

			// NameValueCollection.Get returns null for an absent key and joins repeated keys with
			// commas, so "X=1&X=2" reaches the parser as "1,2".
			NameValueCollection parameters = request.QueryString;
			if (parameters.Get("TYPE") != null)
			{
				// TYPE is parsed without a fallback value, unlike most of the keys below.
				barcode.Type = EnumUtil.parseBarcodeType(parameters.Get("TYPE"));
			}
			if (parameters.Get("DATA") != null)
			{
				// DATA is copied as the raw string, with no parsing or checking here.
				barcode.Data =  parameters.Get("DATA");
			}
			if (parameters.Get("ADD-CHECK-SUM") != null)
			{
				barcode.AddCheckSum =  WebUtils.parseBool(parameters.Get("ADD-CHECK-SUM"), Linear.DefaultAddCheckSum);
			}
			if (parameters.Get("AUTO-RESIZE") != null)
			{
				barcode.AutoResize =  WebUtils.parseBool(parameters.Get("AUTO-RESIZE"), Linear.DefaultAutoResize);
			}
			if (parameters.Get("BAR-ALIGNMENT") != null)
			{
				// The value is read as an integer and cast to AlignmentHori, matching
				// MakeHttpParametersString, which writes this key as (int)BarAlignment.
				barcode.BarAlignment=  (AlignmentHori)WebUtils.parseInt(parameters.Get("BAR-ALIGNMENT"), (int)Linear.DefaultBarAlignment);
			}
			if (parameters.Get("UOM") != null)
			{
				barcode.UOM=  EnumUtil.parseUnitOfMeasure(parameters.Get("UOM"), Linear.DefaultUOM);
			}
			if (parameters.Get("X") != null)
			{
				// X and Y are parsed as floats. MakeHttpParametersString writes them through
				// string concatenation, which uses the current culture's number format.
				barcode.X=  WebUtils.parseFloat(parameters.Get("X"), Linear.DefaultX);
			}
			if (parameters.Get("Y") != null)
			{
				barcode.Y=  WebUtils.parseFloat(parameters.Get("Y"), Linear.DefaultY);
			}
			if (parameters.Get("LEFT-MARGIN") != null)
			{
				barcode.LeftMargin=  WebUtils.parseFloat(parameters.Get("LEFT-MARGIN"), Linear.DefaultLeftMargin);
			}
			if (parameters.Get("RIGHT-MARGIN") != null)
			{
				barcode.RightMargin=  WebUtils.parseFloat(parameters.Get("RIGHT-MARGIN"), Linear.DefaultRightMargin);
			}
			if (parameters.Get("TOP-MARGIN") != null)
			{
				barcode.TopMargin=  WebUtils.parseFloat(parameters.Get("TOP-MARGIN"), Linear.DefaultTopMargin);
			}
			if (parameters.Get("BOTTOM-MARGIN") != null)
			{
				barcode.BottomMargin=  WebUtils.parseFloat(parameters.Get("BOTTOM-MARGIN"), Linear.DefaultBottomMargin);
			}
			if (parameters.Get("RESOLUTION") != null)
			{
				barcode.Resolution=  WebUtils.parseInt(parameters.Get("RESOLUTION"), Linear.DefaultResolution);
			}
			if (parameters.Get("ROTATE") != null)
			{
				barcode.Rotate=  EnumUtil.parseRotate(parameters.Get("ROTATE"), Linear.DefaultRotate);
			}
			if (parameters.Get("BARCODE-WIDTH") != null)
			{
				barcode.BarcodeWidth=  WebUtils.parseFloat(parameters.Get("BARCODE-WIDTH"), Linear.DefaultBarcodeWidth);
			}
			if (parameters.Get("BARCODE-HEIGHT") != null)
			{
				barcode.BarcodeHeight=  WebUtils.parseFloat(parameters.Get("BARCODE-HEIGHT"), Linear.DefaultBarcodeHeight);
			}
			if (parameters.Get("BACK-COLOR") != null)
			{
				// Colours arrive in the RRGGBB hex form that MakeHttpParametersString writes, so a
				// colour with R=255, G=128, B=0 is sent as "FF8000".
				barcode.BackColor=  WebUtils.parseColor(parameters.Get("BACK-COLOR"), Linear.DefaultBackColor);
			}
			if (parameters.Get("FORE-COLOR") != null)
			{
				barcode.ForeColor=  WebUtils.parseColor(parameters.Get("FORE-COLOR"), Linear.DefaultForeColor);
			}
			if (parameters.Get("TOP-TEXT-FONT") != null)
			{
				// Fonts use the text form that WebUtils.convertFont produces in
				// MakeHttpParametersString.
				barcode.TopTextFont=  WebUtils.parseFont(parameters.Get("TOP-TEXT-FONT"), Linear.DefaultTopTextFont);
			}
			if (parameters.Get("TOP-TEXT-COLOR") != null)
			{
				barcode.TopTextColor=  WebUtils.parseColor(parameters.Get("TOP-TEXT-COLOR"), Linear.DefaultTopTextColor);
			}
			if (parameters.Get("SHOW-TEXT") != null)
			{
				barcode.ShowText=  WebUtils.parseBool(parameters.Get("SHOW-TEXT"), Linear.DefaultShowText);
			}
			if (parameters.Get("SHOW-CHECK-SUM-CHAR") != null)
			{
				barcode.ShowCheckSumChar=  WebUtils.parseBool(parameters.Get("SHOW-CHECK-SUM-CHAR"), Linear.DefaultShowCheckSumChar);
			}
			if (parameters.Get("TEXT-FONT") != null)
			{
				barcode.TextFont=  WebUtils.parseFont(parameters.Get("TEXT-FONT"), Linear.DefaultTextFont);
			}
			// Both "TEXT-MARGIN" and "TextMargin" are accepted, and the hyphenated key wins when
			// both are present.
			string textMargin = parameters.Get("TEXT-MARGIN") ?? parameters.Get("TextMargin");
			// A present but unparseable value still overrides the current TextMargin with
			// Linear.DefaultTextMargin.
			if (textMargin != null)
			{
				barcode.TextMargin=  WebUtils.parseFloat(textMargin, Linear.DefaultTextMargin);
			}
			if (parameters.Get("TEXT-COLOR") != null)
			{
				barcode.TextColor=  WebUtils.parseColor(parameters.Get("TEXT-COLOR"), Linear.DefaultTextColor);
			}
			if (parameters.Get("FORMAT") != null)
			{
				// FORMAT decides the branch drawBarcode takes and the content type it sends; a
				// value mapped to an unlisted format ends up as PNG there.
				barcode.Format=  WebUtils.parseImageFormat(parameters.Get("FORMAT"), Linear.DefaultImageFormat);
			}
			if (parameters.Get("SUP-DATA") != null)
			{
				// SUP-DATA, like DATA, is taken as the raw string.
				barcode.SupData=  parameters.Get("SUP-DATA");
			}
			if (parameters.Get("SUP-HEIGHT") != null)
			{
				barcode.SupHeight=  WebUtils.parseFloat(parameters.Get("SUP-HEIGHT"), Linear.DefaultSupHeight);
			}
			if (parameters.Get("SUP-SPACE") != null)
			{
				barcode.SupSpace=  WebUtils.parseFloat(parameters.Get("SUP-SPACE"), Linear.DefaultSupSpace);
			}
			if (parameters.Get("UPCE-NUMBER") != null)
			{
				barcode.UPCENumber=  WebUtils.parseInt(parameters.Get("UPCE-NUMBER"), Linear.DefaultUPCENumber);
			}
			if (parameters.Get("I") != null)
			{
				barcode.I=  WebUtils.parseFloat(parameters.Get("I"), Linear.DefaultI);
			}
			if (parameters.Get("N") != null)
			{
				barcode.N=  WebUtils.parseFloat(parameters.Get("N"), Linear.DefaultN);
			}
			if (parameters.Get("SHOW-START-STOP-IN-TEXT") != null)
			{
				barcode.ShowStartStopInText=  WebUtils.parseBool(parameters.Get("SHOW-START-STOP-IN-TEXT"), Linear.DefaultShowStartStopInText);
			}
			if (parameters.Get("BEARER-BAR-HORI") != null)
			{
				barcode.BearerBarHori=  WebUtils.parseFloat(parameters.Get("BEARER-BAR-HORI"), Linear.DefaultBearerBarHori);
			}
			if (parameters.Get("BEARER-BAR-VERT") != null)
			{
				barcode.BearerBarVert=  WebUtils.parseFloat(parameters.Get("BEARER-BAR-VERT"), Linear.DefaultBearerBarVert);
			}
			if (parameters.Get("PROCESS-TILDE") != null)
			{
				barcode.ProcessTilde=  WebUtils.parseBool(parameters.Get("PROCESS-TILDE"), Linear.DefaultProcessTilde);
			}
			if (parameters.Get("FNC1") != null)
			{
				// FNC1 goes through EnumUtil, while MakeHttpParametersString writes it as its
				// integer value.
				barcode.FNC1=  EnumUtil.parseFNC1(parameters.Get("FNC1"), Linear.DefaultFNC1);
			}
			if (parameters.Get("AI") != null)
			{
				barcode.ApplicationIndicator=  WebUtils.parseInt(parameters.Get("AI"), Linear.DefaultApplicationIndicator);
			}
			if (parameters.Get("CODABAR-START-CHAR") != null)
			{
				// Codabar start and stop characters go through EnumUtil.parseCodabarStartStop.
				// MakeHttpParametersString writes them with ToString rather than as integers.
				barcode.CodabarStartChar=  EnumUtil.parseCodabarStartStop(parameters.Get("CODABAR-START-CHAR"), Linear.DefaultCodabarStartChar);
			}
			if (parameters.Get("CODABAR-STOP-CHAR") != null)
			{
				barcode.CodabarStopChar=  EnumUtil.parseCodabarStartStop(parameters.Get("CODABAR-STOP-CHAR"), Linear.DefaultCodabarStopChar);
			}
			if (parameters.Get("SHORT-TALL-RATIO") != null)
			{
				barcode.ShortTallRatio=  WebUtils.parseFloat(parameters.Get("SHORT-TALL-RATIO"), Linear.DefaultShortTallRatio);
			}
			if (parameters.Get("COMPOSITE-SYMBOL") != null)
			{
				barcode.CompositeSymbol=  WebUtils.parseBool(parameters.Get("COMPOSITE-SYMBOL"), Linear.DefaultCompositeSymbol);
			}
			if (parameters.Get("SEGMENT-WIDTH") != null)
			{
				barcode.SegmentWidth=  WebUtils.parseInt(parameters.Get("SEGMENT-WIDTH"), Linear.DefaultSegmentWidth);
			}
				

			// The object returned has not been drawn yet; drawBarcode renders it.
			return barcode;
		}

		/// <summary>
		/// Encodes the NameValueCollection string for the given barcode.
		///</summary>
		/// <param name="barcode">The barcode that this stream </param>
		/// <returns>The string that encodes the barcode</returns>
		public static NameValueCollection MakeHttpParametersString(Linear barcode)
		{
			// Every key is written, including values still at their defaults, so reading the
			// collection back through parseBarcodeFromRequest sets every property it handles.
			NameValueCollection parameters = new NameValueCollection();

			// encode parameters into the string
			parameters.Add("TYPE", (int)barcode.Type + "");
			parameters.Add("DATA", barcode.Data);
			// Booleans concatenated with "" come out as "True" or "False".
			parameters.Add("ADD-CHECK-SUM", barcode.AddCheckSum + "");
			parameters.Add("AUTO-RESIZE", barcode.AutoResize + "");
			parameters.Add("BAR-ALIGNMENT", (int)barcode.BarAlignment + "");
			parameters.Add("UOM", (int)barcode.UOM + "");
			parameters.Add("X", barcode.X + "");
			parameters.Add("Y", barcode.Y + "");
			parameters.Add("LEFT-MARGIN", barcode.LeftMargin + "");
			parameters.Add("RIGHT-MARGIN", barcode.RightMargin + "");
			parameters.Add("TOP-MARGIN", barcode.TopMargin + "");
			parameters.Add("BOTTOM-MARGIN", barcode.BottomMargin + "");
			parameters.Add("RESOLUTION", barcode.Resolution + "");
			parameters.Add("ROTATE", (int)barcode.Rotate + "");
			parameters.Add("BARCODE-WIDTH", barcode.BarcodeWidth + "");
			parameters.Add("BARCODE-HEIGHT", barcode.BarcodeHeight + "");
			// Only R, G and B are written, two upper-case hex digits each, so the alpha channel is
			// not carried in the parameters.
			parameters.Add("BACK-COLOR", string.Format("{0:X2}{1:X2}{2:X2}", barcode.BackColor.R, barcode.BackColor.G, barcode.BackColor.B));
			parameters.Add("FORE-COLOR", string.Format("{0:X2}{1:X2}{2:X2}", barcode.ForeColor.R, barcode.ForeColor.G, barcode.ForeColor.B));
			parameters.Add("TOP-TEXT-FONT", WebUtils.convertFont(barcode.TopTextFont));
			parameters.Add("TOP-TEXT-COLOR", string.Format("{0:X2}{1:X2}{2:X2}", barcode.TopTextColor.R, barcode.TopTextColor.G, barcode.TopTextColor.B));
			parameters.Add("SHOW-TEXT", barcode.ShowText + "");
			parameters.Add("SHOW-CHECK-SUM-CHAR", barcode.ShowCheckSumChar + "");
			parameters.Add("TEXT-FONT", WebUtils.convertFont(barcode.TextFont));
			// Only the hyphenated TEXT-MARGIN key is written, although parsing also accepts
			// TextMargin.
			parameters.Add("TEXT-MARGIN", barcode.TextMargin + "");
			parameters.Add("TEXT-COLOR", string.Format("{0:X2}{1:X2}{2:X2}", barcode.TextColor.R, barcode.TextColor.G, barcode.TextColor.B));
			// WebUtils.convertImageFormat produces the text that the FORMAT key later gives to
			// WebUtils.parseImageFormat.
			parameters.Add("FORMAT", WebUtils.convertImageFormat(barcode.Format));
			parameters.Add("SUP-DATA", barcode.SupData);
			parameters.Add("SUP-HEIGHT", barcode.SupHeight + "");
			parameters.Add("SUP-SPACE", barcode.SupSpace + "");
			parameters.Add("UPCE-NUMBER", barcode.UPCENumber + "");
			parameters.Add("I", barcode.I + "");
			parameters.Add("N", barcode.N + "");
			parameters.Add("SHOW-START-STOP-IN-TEXT", barcode.ShowStartStopInText + "");
			parameters.Add("BEARER-BAR-HORI", barcode.BearerBarHori + "");
			parameters.Add("BEARER-BAR-VERT", barcode.BearerBarVert + "");
			parameters.Add("PROCESS-TILDE", barcode.ProcessTilde + "");
			parameters.Add("FNC1", (int)barcode.FNC1 + "");
			parameters.Add("AI", barcode.ApplicationIndicator + "");
			// The Codabar start and stop characters use ToString, unlike the integer form used for
			// the other enum-valued keys.
			parameters.Add("CODABAR-START-CHAR", barcode.CodabarStartChar.ToString());
			parameters.Add("CODABAR-STOP-CHAR", barcode.CodabarStopChar.ToString());
			parameters.Add("SHORT-TALL-RATIO", barcode.ShortTallRatio + "");
			parameters.Add("COMPOSITE-SYMBOL", barcode.CompositeSymbol + "");
			parameters.Add("SEGMENT-WIDTH", barcode.SegmentWidth + "");
			// The collection is returned unencoded; escaping the values for use in a URL is left
			// to the caller.
			return parameters;
		}
	}	
}
