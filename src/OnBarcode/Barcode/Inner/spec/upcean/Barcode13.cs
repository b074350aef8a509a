using OnBarcode.Barcode.Inner.core;
using OnBarcode.Barcode.Inner.message;
using OnBarcode.Barcode.Inner.spec.util;

namespace OnBarcode.Barcode.Inner.spec.upcean
{
	/// <summary>
	/// EAN-13 (and ISBN): twelve data digits and a check digit. The base of the UPC/EAN family: the
	/// data length, the add-on marker check, the check digit and the add-on bars are shared by the
	/// EAN-8, UPC-A and UPC-E classes that derive from it.
	/// </summary>
	internal class Barcode13 : Macrobject
	{
		/// <summary>
		/// Set C: the right-half patterns, which start with a bar.
		/// </summary>
		protected static int SET_C = 2;
		/// <summary>
		/// Parity sets of the six left digits, one row per leading digit 0-9.
		/// </summary>
		private static int[][] PARITY = new int[][]
		{
			new int[] { SET_A, SET_A, SET_A, SET_A, SET_A, SET_A },
			new int[] { SET_A, SET_A, SET_B, SET_A, SET_B, SET_B },
			new int[] { SET_A, SET_A, SET_B, SET_B, SET_A, SET_B },
			new int[] { SET_A, SET_A, SET_B, SET_B, SET_B, SET_A },
			new int[] { SET_A, SET_B, SET_A, SET_A, SET_B, SET_B },
			new int[] { SET_A, SET_B, SET_B, SET_A, SET_A, SET_B },
			new int[] { SET_A, SET_B, SET_B, SET_B, SET_A, SET_A },
			new int[] { SET_A, SET_B, SET_A, SET_B, SET_A, SET_B },
			new int[] { SET_A, SET_B, SET_A, SET_B, SET_B, SET_A },
			new int[] { SET_A, SET_B, SET_B, SET_A, SET_B, SET_A }
		};
		/// <summary>
		/// Data digits, without the check digit.
		/// </summary>
		protected int mainLength;
		/// <summary>
		/// Add-on digits the type takes: 0, 2 or 5.
		/// </summary>
		protected int addOnLength;

		public Barcode13()
		{
			type = IBarcode.EAN13;
			mainLength = 12;
			addOnLength = 0;
			// data bars hang from the top; the guards below them reach the text line
			ascenderFullRatio = 0.85f;
			featureChecksum = FEATURE_REQUIRED;
			featureQuietZone = FEATURE_REQUIRED;
			quietZoneType = IBarcode.QUIETZONE_LEFTRIGHT;
		}

		/// <summary>
		/// EAN-13 under another type code: ISBN.
		/// </summary>
		public Barcode13(int type) : this()
		{
			this.type = type;
		}

		/// <summary>
		/// The data digits, then for an add-on type the add-on marker and the add-on digits; an
		/// ISBN starts with 978 or 979. Returns null otherwise.
		/// </summary>
		public override int[] validate(int[] srcValSeq)
		{
			int marker = addOnLength == 2 ? UserInput.ENCODE_SUPPLEMENTARY_MSG_2 : UserInput.ENCODE_SUPPLEMENTARY_MSG_5;
			int[] valSeq = UserInput.filterFunctionCharacter(srcValSeq, marker);
			int length = addOnLength == 0 ? mainLength : mainLength + 1 + addOnLength;
			if (valSeq.Length != length || (addOnLength > 0 && valSeq[mainLength] != marker))
			{
				return null;
			}
			if ((type == IBarcode.ISBN || type == IBarcode.ISBN_5)
				&& (valSeq[0] != '9' || valSeq[1] != '7' || (valSeq[2] != '8' && valSeq[2] != '9')))
			{
				return null;
			}
			return valSeq;
		}

		public override int[] appendCheckSum(int[] codewordSeq)
		{
			return ConvertUtil.appendChecksum(codewordSeq, '0' + checkDigit(ConvertUtil.convertToString(codewordSeq)));
		}

		/// <summary>
		/// Modulo 10 check digit: weight 3 on the last digit and every second one before it, 1 on
		/// the rest.
		/// </summary>
		protected static int checkDigit(string digits)
		{
			int sum = 0;
			for (int i = 0; i < digits.Length; i++)
			{
				sum += (digits[i] - '0') * ((digits.Length - i) % 2 == 1 ? 3 : 1);
			}
			return (10 - sum % 10) % 10;
		}

		/// <summary>
		/// Start guard, six left digits in the parity sets of the leading digit, centre guard, six
		/// right digits in set C, end guard: 59 elements.
		/// </summary>
		public override AbstractBar[] translate(int[] codewordSeq)
		{
			if (codewordSeq.Length != 13)
			{
				return null;
			}
			AbstractBar[] target = createBars(59);
			int barIndex = assignBarValue(target, 0, NORMAL_GUARD, false, true);
			int[] parity = PARITY[codewordSeq[0] - '0'];
			for (int i = 1; i <= 6; i++)
			{
				barIndex = assignDigit(target, barIndex, codewordSeq[i], parity[i - 1]);
			}
			barIndex = assignBarValue(target, barIndex, CENTRE_GUARD, false, false);
			for (int i = 7; i <= 12; i++)
			{
				barIndex = assignDigit(target, barIndex, codewordSeq[i], SET_C);
			}
			assignBarValue(target, barIndex, NORMAL_GUARD, false, true);
			return target;
		}

		/// <summary>
		/// The add-on bars: two or five digits, as many as the add-on has.
		/// </summary>
		public new AbstractBar[] translate(int[] codewordSeq, int index)
		{
			string sData = ConvertUtil.convertToString(codewordSeq);
			return sData.Length == 2 ? translateSupplementary2(sData) : translateSupplementary5(sData);
		}

		/// <summary>
		/// Six digits under each half, the leading digit left of the symbol, and for ISBN the
		/// "ISBN ..." top text.
		/// </summary>
		public override PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			string str = ConvertUtil.convertToString(appendCheckSum(msgSeqVal));
			bool isbn = type == IBarcode.ISBN || type == IBarcode.ISBN_2 || type == IBarcode.ISBN_5;
			PaintableText[] texts = new PaintableText[isbn ? 4 : 3];
			texts[0] = createText(str.Substring(1, 6), 3, 27, PaintableText.TEXT_POSITION_BOTTOMCENTER);
			texts[1] = createText(str.Substring(7, 6), 32, 56, PaintableText.TEXT_POSITION_BOTTOMCENTER);
			texts[2] = createText(str.Substring(0, 1), 0, 3, PaintableText.TEXT_POSITION_BOTTOMLEFT);
			if (isbn)
			{
				texts[3] = createText("ISBN " + str, -1, -1, PaintableText.TEXT_POSITION_TOPCENTER);
				texts[3].distanceY = 0;
				texts[3].textType = 1;
			}
			return texts;
		}

		/// <summary>
		/// New elements for a symbol of count bars and spaces.
		/// </summary>
		protected static AbstractBar[] createBars(int count)
		{
			AbstractBar[] target = new AbstractBar[count];
			for (int i = 0; i < count; i++)
			{
				target[i] = new AbstractBar();
			}
			return target;
		}

		/// <summary>
		/// Writes one digit character in set A, B or C from startId, its bars at the ascender
		/// height. Returns the next free index.
		/// </summary>
		protected int assignDigit(AbstractBar[] target, int startId, int digit, int set)
		{
			int[][] patterns = set == SET_A ? ENCODE_CHAR_A : (set == SET_B ? ENCODE_CHAR_B : ENCODE_CHAR_C);
			int stopId = assignBarValue(target, startId, patterns[digit - '0'], false, set == SET_C);
			assignBarHeight(target, startId, stopId, AbstractBar.TYPEEX_ASCENDER, ascenderFullRatio);
			return stopId;
		}

		/// <summary>
		/// Text under (or beside, or over) the bars startBarId to stopBarId, at the text margin.
		/// </summary>
		protected PaintableText createText(string textStr, int startBarId, int stopBarId, int position)
		{
			PaintableText text = new PaintableText();
			text.textStr = textStr;
			text.startBarId = startBarId;
			text.stopBarId = stopBarId;
			text.position = position;
			text.distanceX = 2;
			text.distanceY = textMarginInPixel;
			return text;
		}
	}

	/// <summary>
	/// EAN-13 with a 2-digit add-on.
	/// </summary>
	internal class Barcode13_2 : Barcode13
	{
		public Barcode13_2()
		{
			type = IBarcode.EAN13_2;
			addOnLength = 2;
			typeWithAddOn = true;
		}
	}
}
