using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using OnBarcode.Barcode.Inner.message;
using OnBarcode.Barcode.Inner.spec;
using Rendering;

namespace OnBarcode.Barcode.Inner.core
{
	/// <summary>
	/// Barcode renderer: lays out the bars, matrix rows, human readable text, quiet zones and
	/// bearer bars of a symbol from its specification, and paints them.
	/// </summary>
	/// <remarks>
	/// A linear symbol is a sequence of <see cref="AbstractBar"/>: a bar or a space of a module
	/// width (for two-width symbologies a width above 1 is wide, the wide/narrow ratio times the
	/// narrow one), followed by an inter-character gap of the interval ratio when it is an
	/// interval; full bars take the bar height, ascenders hang from its top, descenders stand on
	/// its bottom and trackers sit in its middle, each at its height ratio. A 2D symbol is a matrix
	/// of rows of such elements, each row one bar height high.
	/// </remarks>
	public class BarcodeRenderer
	{
		/// <summary>Width of the symbol in pixels: the requested width before layout.</summary>
		public int width;
		/// <summary>Height of the symbol in pixels: the requested height before layout.</summary>
		public int height;
		/// <summary>Narrow module width in pixels (X).</summary>
		public int barWidth;
		/// <summary>Bar height, or the row height of a 2D symbol, in pixels (Y).</summary>
		public int barHeight;
		/// <summary>Margins in pixels, outside the symbol.</summary>
		public int leftMargin, rightMargin, topMargin, bottomMargin;
		/// <summary>Thickness of the horizontal and vertical bearer bars in pixels.</summary>
		public int bearerBarHori, bearerBarVert;
		/// <summary>Space between the main symbol and its add-on, in pixels.</summary>
		public int supSpace;
		/// <summary>Human readable text font, and the font of the top text.</summary>
		public Font textFont, topTextFont;
		/// <summary>Colours of the bars, the background, the text and the top text.</summary>
		public Color foreColor, backColor, textColor, topTextColor;
		/// <summary>Whether the module size is fitted to a requested width and height.</summary>
		public bool autoResize;
		/// <summary>Horizontal alignment in a requested width: 0 left, 1 centre, 2 right.</summary>
		public int barAlignment;

		private BasicSpec spec;
		private bool checksum;
		private bool showText;
		private int quietZone;
		private int bearerBar;
		private AbstractBar[] bars;
		private AbstractBar[] supBars;
		private AbstractBar[][] matrix;
		private PaintableText[] texts;
		private PaintableText[] supTexts;
		private PaintableBar[] paintBars;
		private PaintableBar[] paintSupBars;
		private TextBlock textBlock;
		private int requestedWidth, requestedHeight;
		// layout: offset of the bars from the symbol origin, and the size of the bar area
		private int barsX, barsY, barsWidth;
		private int contentWidth, contentHeight;
		private int alignX, alignY;

		/// <summary>
		/// Create a renderer with black bars and text on white.
		/// </summary>
		public BarcodeRenderer()
		{
			this.textFont = new Font("Arial", 11, FontStyle.Regular);
			this.topTextFont = new Font("Arial", 10, FontStyle.Regular);
			this.foreColor = Color.Black;
			this.backColor = Color.White;
			this.textColor = Color.Black;
			this.topTextColor = Color.Black;
			this.barAlignment = 1;
		}

		/// <summary>
		/// Set the specification of the symbol to render, and forget the last symbol.
		/// </summary>
		public void setBarcodeSpec(BasicSpec spec)
		{
			this.spec = spec;
			this.bars = null;
			this.supBars = null;
			this.matrix = null;
			this.texts = null;
			this.supTexts = null;
		}

		/// <summary>
		/// Settle the check character, quiet zone, bearer bar and text features against the spec.
		/// </summary>
		public void updateFeatureStatus(bool addCheckSum, int quietZone, int bearerBar, bool showText)
		{
			this.checksum = spec.validateChecksum(addCheckSum);
			this.quietZone = spec.validateQuietZone(quietZone);
			this.bearerBar = spec.validateBearerBar(bearerBar);
			this.showText = spec.validateHRI(showText);
		}

		/// <summary>
		/// Settle the features again once the sizes are known.
		/// </summary>
		public void assignFeatureParameters(bool addCheckSum, int quietZone, int bearerBar, bool showText)
		{
			this.updateFeatureStatus(addCheckSum, quietZone, bearerBar, showText);
		}

		private bool is2D()
		{
			return spec.getType() >= 100;
		}

		/// <summary>
		/// Translate the message into codewords, check characters and bars or matrix rows.
		/// </summary>
		/// <returns>Error code, 0 when the message is translated.</returns>
		public int translateMessage(UserInput userInput)
		{
			try
			{
				int[] codewords = spec.convertCodeword(userInput);
				if (codewords == null || codewords.Length == 0)
				{
					return IBarcode.ERR_DATA_ENCODE_FAILED;
				}
				if (checksum || is2D())
				{
					codewords = spec.appendCheckSum(codewords);
					if (codewords == null)
					{
						return IBarcode.ERR_DATA_ENCODE_FAILED;
					}
				}
				if (is2D())
				{
					this.matrix = spec.translate2D(codewords);
					return (matrix == null || matrix.Length == 0) ? IBarcode.ERR_DATA_ENCODE_FAILED : 0;
				}
				this.bars = spec.translate(codewords);
				return (bars == null || bars.Length == 0) ? IBarcode.ERR_DATA_ENCODE_FAILED : 0;
			}
			catch (Exception)
			{
				return IBarcode.ERR_DATA_ENCODE_FAILED;
			}
		}

		/// <summary>
		/// Translate the supplementary (add-on) message into bars.
		/// </summary>
		/// <returns>Error code, 0 when the add-on is translated.</returns>
		public int translateSMessage(int[] sMessage)
		{
			try
			{
				this.supBars = spec.translate(sMessage, 1);
				return (supBars == null || supBars.Length == 0) ? IBarcode.ERR_DATA_ENCODE_FAILED : 0;
			}
			catch (Exception)
			{
				return IBarcode.ERR_DATA_ENCODE_FAILED;
			}
		}

		/// <summary>
		/// Make the human readable text of the main symbol and its add-on.
		/// </summary>
		public void prepareHRI(int[] message, int[] sMessage)
		{
			this.texts = null;
			this.supTexts = null;
			if (!showText || is2D())
			{
				return;
			}
			this.texts = spec.convertToHRI(message, checksum);
			if (supBars != null && sMessage != null)
			{
				this.supTexts = spec.convertToHRI(sMessage, false, 1);
			}
		}

		/// <summary>
		/// Give the text block its fonts and colours.
		/// </summary>
		public void updateBarcodeColor()
		{
			this.textBlock = new TextBlock();
			textBlock.textFont = textFont;
			textBlock.minorTextFont1 = topTextFont;
			textBlock.textColor = textColor;
			textBlock.minorTextColor1 = topTextColor;
			List<PaintableText> all = new List<PaintableText>();
			if (texts != null)
			{
				all.AddRange(texts);
			}
			if (supTexts != null)
			{
				all.AddRange(supTexts);
			}
			all.RemoveAll(t => t == null || string.IsNullOrEmpty(t.textStr));
			textBlock.textStrs = all.Count > 0 ? all.ToArray() : null;
		}

		/// <summary>
		/// Keep the requested symbol size, before the layout replaces it.
		/// </summary>
		public void updateBarcodeDimensionParameters()
		{
			this.requestedWidth = width;
			this.requestedHeight = height;
			textBlock.updateDimension();
		}

		/// <summary>
		/// Fit the module size to a requested symbol width and height.
		/// </summary>
		public void evaluateBarcodeDimension(int reqWidth, int reqHeight, bool barWidthFixed, bool barHeightFixed)
		{
			bool fitWidth = reqWidth > 0 && (autoResize || !barWidthFixed);
			bool fitHeight = reqHeight > 0 && (autoResize || !barHeightFixed);
			if (fitWidth)
			{
				int bw;
				layout(1, Math.Max(1, barHeight));
				int widthAtOne = Math.Max(1, contentWidth);
				for (bw = Math.Max(1, reqWidth / widthAtOne + 1); bw > 1; bw--)
				{
					layout(bw, Math.Max(1, barHeight));
					if (contentWidth <= reqWidth)
					{
						break;
					}
				}
				if (is2D() && !fitHeight && barWidth > 0)
				{
					// keep the modules' proportions when only the width is given
					barHeight = Math.Max(1, barHeight * bw / barWidth);
				}
				barWidth = bw;
			}
			if (fitHeight)
			{
				int oldHeight = Math.Max(1, barHeight);
				if (is2D())
				{
					barHeight = Math.Max(1, reqHeight / rowsWithQuietZone());
					if (!fitWidth)
					{
						// keep the modules' proportions when only the height is given
						barWidth = Math.Max(1, barWidth * barHeight / oldHeight);
					}
				}
				else
				{
					layout(Math.Max(1, barWidth), 1);
					barHeight = Math.Max(1, reqHeight - (contentHeight - 1));
				}
			}
		}

		/// <summary>
		/// Lay the symbol out at the final module size and set its width and height.
		/// </summary>
		public void updateBarcodeDimension()
		{
			layout(Math.Max(1, barWidth), Math.Max(1, barHeight));
			width = Math.Max(contentWidth, requestedWidth);
			height = Math.Max(contentHeight, requestedHeight);
			int spareX = width - contentWidth;
			alignX = barAlignment == 0 ? 0 : (barAlignment == 2 ? spareX : spareX / 2);
			alignY = (height - contentHeight) / 2;
		}

		private int rowsWithQuietZone()
		{
			int q = quietZone != IBarcode.QUIETZONE_NONE ? quietModules() : 0;
			return matrix.Length + 2 * q;
		}

		/// <summary>
		/// Quiet zone in modules: each 2D symbology's own, ten modules for linear symbols.
		/// </summary>
		private int quietModules()
		{
			switch (spec.getType())
			{
				case IBarcode.PDF417: return 2;
				case IBarcode.DATAMATRIX: return 1;
				case IBarcode.QRCODE: return 4;
				case 104: return 1;
				case 105: return 2;
				default: return 10;
			}
		}

		private int elementWidth(AbstractBar bar, int bw)
		{
			float modules = bar.getModuleWidth();
			if (spec.isTypeTwoWidth())
			{
				return modules > 1 ? (int) Math.Round(bw * spec.getWideNarrowRatio()) : (int) Math.Round(bw * Math.Max(modules, 0f));
			}
			return (int) Math.Round(bw * modules);
		}

		/// <summary>
		/// Place the bars of a sequence from <paramref name="x"/>, full height <paramref name="h"/>
		/// standing on <paramref name="bottom"/>.
		/// </summary>
		private PaintableBar[] placeBars(AbstractBar[] seq, int x, int bottom, int h, int bw, out int end)
		{
			PaintableBar[] placed = new PaintableBar[seq.Length];
			int gap = (int) Math.Round(bw * spec.getIntervalWidthRatio());
			for (int i = 0; i < seq.Length; i++)
			{
				AbstractBar bar = seq[i];
				PaintableBar pb = new PaintableBar();
				pb.abstractBar = bar;
				pb.color = bar.getType() == AbstractBar.TYPE_BAR ? foreColor : backColor;
				pb.x = x;
				pb.width = elementWidth(bar, bw);
				int barH = (int) Math.Round(h * bar.getHeightRatio());
				switch (bar.getTypeEx())
				{
					case AbstractBar.TYPEEX_ASCENDER:
						pb.y = bottom - h;
						pb.height = barH;
						break;
					case AbstractBar.TYPEEX_DESCENDER:
						pb.y = bottom - barH;
						pb.height = barH;
						break;
					case AbstractBar.TYPEEX_TRACKER:
						// both edges rounded as the ascender's and descender's, so that they meet
						pb.y = bottom - h + (int) Math.Round(h * (1 - bar.getHeightRatio()) / 2);
						pb.height = bottom - h + (int) Math.Round(h * (1 + bar.getHeightRatio()) / 2) - pb.y;
						break;
					default:
						pb.y = bottom - h;
						pb.height = h;
						break;
				}
				x += pb.width;
				if (bar.isInterval())
				{
					x += gap;
				}
				placed[i] = pb;
			}
			end = x;
			return placed;
		}

		/// <summary>
		/// Lay the symbol out at a module size. The content box starts at (0, 0).
		/// </summary>
		private void layout(int bw, int bh)
		{
			if (is2D())
			{
				layout2D(bw, bh);
				return;
			}
			int end;
			paintBars = placeBars(bars, 0, bh, bh, bw, out end);
			int barsEnd = end;
			paintSupBars = null;
			if (supBars != null)
			{
				int supH = (int) Math.Round(bh * spec.getSupplementaryPrimeRatio());
				paintSupBars = placeBars(supBars, end + supSpace, bh, supH, bw, out end);
			}
			barsWidth = end;
			// bearer bars: top and bottom for both types, left and right for a frame
			int bearerTop = bearerBar != IBarcode.BEARERBAR_NONE ? bearerBarHori : 0;
			int bearerSide = bearerBar == IBarcode.BEARERBAR_FRAME ? bearerBarVert : 0;
			int quietX = quietZone != IBarcode.QUIETZONE_NONE ? quietModules() * bw : 0;
			int quietY = quietZone == IBarcode.QUIETZONE_ROUND ? quietModules() * bw : 0;
			// text, placed from the bars; text below the bars moves down past the bearer bar
			int minX = -quietX - bearerSide, maxX = barsWidth + quietX + bearerSide;
			int minY = -bearerTop - quietY, maxY = bh + bearerTop + quietY;
			if (textBlock != null && textBlock.textStrs != null)
			{
				foreach (PaintableText t in textBlock.textStrs)
				{
					bool sup = supTexts != null && Array.IndexOf(supTexts, t) >= 0;
					t.parentSymbol = sup ? paintSupBars : paintBars;
					if (t.parentSymbol == null)
					{
						continue;
					}
					t.updateLocation();
					// updateLocation measures from the top of the first bar of the range, which
					// for 4-state bars may start below the highest bar
					int top = t.parentSymbol[t.startBarId].y;
					for (int i = t.startBarId; i <= t.stopBarId; i++)
					{
						top = Math.Min(top, t.parentSymbol[i].y);
					}
					t.y += top - t.parentSymbol[t.startBarId].y;
					t.y += t.y >= bh ? bearerTop : (t.y < 0 ? -bearerTop : 0);
					minX = Math.Min(minX, t.x);
					maxX = Math.Max(maxX, t.x + t.width);
					minY = Math.Min(minY, t.y);
					maxY = Math.Max(maxY, t.y + t.height);
				}
			}
			barsX = -minX;
			barsY = -minY;
			contentWidth = maxX - minX;
			contentHeight = maxY - minY;
		}

		private void layout2D(int bw, int bh)
		{
			int q = quietZone != IBarcode.QUIETZONE_NONE ? quietModules() : 0;
			int rowWidth = 0;
			foreach (AbstractBar[] row in matrix)
			{
				int x = 0;
				foreach (AbstractBar bar in row)
				{
					x += elementWidth(bar, bw);
				}
				rowWidth = Math.Max(rowWidth, x);
			}
			barsX = q * bw;
			barsY = q * bh;
			barsWidth = rowWidth;
			contentWidth = rowWidth + 2 * q * bw;
			contentHeight = matrix.Length * bh + 2 * q * bh;
		}

		/// <summary>
		/// Paint the symbol, before any rotation of the image.
		/// </summary>
		/// <param name="graphics">Graphics of an image of margins plus width by margins plus height.</param>
		/// <param name="rotate">Rotation code applied to the image afterwards.</param>
		public void paint(Graphics graphics, int rotate)
		{
			graphics.SmoothingMode = SmoothingMode.None;
			graphics.Clear(backColor);
			// margins clockwise from the left: the image turns afterwards, so the one painted on
			// each side here is the one that lands on its own side of the final image
			int[] margins = { leftMargin, topMargin, rightMargin, bottomMargin };
			int ox = margins[(4 - rotate) % 4] + alignX;
			int oy = margins[(5 - rotate) % 4] + alignY;
			using (SolidBrush fore = new SolidBrush(foreColor))
			{
				if (is2D())
				{
					int bw = Math.Max(1, barWidth), bh = Math.Max(1, barHeight);
					for (int r = 0; r < matrix.Length; r++)
					{
						int x = ox + barsX;
						foreach (AbstractBar bar in matrix[r])
						{
							int w = elementWidth(bar, bw);
							if (bar.getType() == AbstractBar.TYPE_BAR)
							{
								graphics.FillRectangle(fore, x, oy + barsY + r * bh, w, bh);
							}
							x += w;
						}
					}
					return;
				}
				ox += barsX;
				oy += barsY;
				paintSequence(graphics, paintBars, ox, oy);
				paintSequence(graphics, paintSupBars, ox, oy);
				if (bearerBar != IBarcode.BEARERBAR_NONE)
				{
					int bh = Math.Max(1, barHeight);
					int quietX = quietZone != IBarcode.QUIETZONE_NONE ? quietModules() * Math.Max(1, barWidth) : 0;
					int left = ox - quietX, right = ox + barsWidth + quietX;
					int top = bearerBarHori, side = bearerBar == IBarcode.BEARERBAR_FRAME ? bearerBarVert : 0;
					graphics.FillRectangle(fore, left - side, oy - top, right - left + 2 * side, top);
					graphics.FillRectangle(fore, left - side, oy + bh, right - left + 2 * side, top);
					if (side > 0)
					{
						graphics.FillRectangle(fore, left - side, oy, side, bh);
						graphics.FillRectangle(fore, right, oy, side, bh);
					}
				}
				if (textBlock != null)
				{
					textBlock.paint(graphics, ox, oy);
				}
			}
		}

		private void paintSequence(Graphics graphics, PaintableBar[] seq, int x, int y)
		{
			if (seq == null)
			{
				return;
			}
			foreach (PaintableBar pb in seq)
			{
				if (pb.abstractBar.getType() == AbstractBar.TYPE_BAR)
				{
					pb.color = foreColor;
					pb.paint(graphics, x, y);
				}
			}
		}
	}
}
