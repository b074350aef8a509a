using System;
using OnBarcode.Barcode.Inner.core;
using OnBarcode.Barcode.Inner.message;
using OnBarcode.Barcode.Inner.spec.util;

namespace OnBarcode.Barcode.Inner.spec.postal
{
	/// <summary>
	/// POSTNET: a 5, 9 or 11 digit ZIP code and a check digit that brings the digit sum to a
	/// multiple of 10, between two full frame bars; each digit is five bars, two full and three
	/// half (descenders of the short/tall ratio).
	/// </summary>
	public class SpecPostnet : BasicSpec
	{
		/// <summary>
		/// Full (1) and half (0) bars of the digits 0 to 9, weights 7, 4, 2, 1, 0.
		/// </summary>
		private static string[] Patterns = {
			"11000", "00011", "00101", "00110", "01001",
			"01010", "01100", "10001", "10010", "10100" };

		/// <summary>
		/// The bar that stands for a 1 in the digit patterns.
		/// </summary>
		protected char fullBar = '1';
		/// <summary>
		/// The numbers of data digits the symbology takes.
		/// </summary>
		protected int[] dataLengths = { 5, 9, 11 };

		public SpecPostnet()
		{
			type = IBarcode.POSTNET;
			intervalWidthRatio = 1.25f;
			typeTwoWidth = false;
			featureChecksum = FEATURE_REQUIRED;
			featureQuietZone = FEATURE_OPTIONAL;
			featureBearerBar = FEATURE_UNSUPPORTED;
			featureHRI = FEATURE_OPTIONAL;
			quietZoneType = IBarcode.QUIETZONE_LEFTRIGHT;
		}

		protected override bool validate(int aCharVal)
		{
			return aCharVal >= '0' && aCharVal <= '9';
		}

		/// <summary>
		/// Returns null for a number of digits the symbology does not take.
		/// </summary>
		public override int[] validate(int[] srcValSeq)
		{
			int[] digits = UserInput.filterFunctionCharacter(srcValSeq);
			return Array.IndexOf(dataLengths, digits.Length) >= 0 ? digits : null;
		}

		public override int[] convertCodeword(UserInput userInput)
		{
			return userInput.getValidMsgValSeq(true);
		}

		public override int[] appendCheckSum(int[] codewordSeq)
		{
			int sum = 0;
			for (int i = 0; i < codewordSeq.Length; i++)
			{
				sum += codewordSeq[i] - '0';
			}
			return ConvertUtil.appendChecksum(codewordSeq, '0' + (10 - sum % 10) % 10);
		}

		public override AbstractBar[] translate(int[] codewordSeq)
		{
			AbstractBar[] bars = new AbstractBar[codewordSeq.Length * 5 + 2];
			bars[0] = newBar(true, true);
			for (int i = 0; i < codewordSeq.Length; i++)
			{
				string pattern = Patterns[codewordSeq[i] - '0'];
				for (int k = 0; k < 5; k++)
				{
					bars[1 + i * 5 + k] = newBar(pattern[k] == fullBar, true);
				}
			}
			bars[bars.Length - 1] = newBar(true, false);
			return bars;
		}

		private AbstractBar newBar(bool full, bool interval)
		{
			AbstractBar bar = new AbstractBar();
			if (full)
			{
				bar.setTypeEx(AbstractBar.TYPEEX_FULL);
			}
			else
			{
				bar.setDescender(descenderFullRatio);
			}
			bar.setInterval(interval);
			return bar;
		}

		public override PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			if (hasChecksum && showCheckSumChar)
			{
				msgSeqVal = appendCheckSum(msgSeqVal);
			}
			PaintableText[] texts = new PaintableText[1];
			texts[0] = new PaintableText();
			texts[0].textStr = ConvertUtil.convertToString(msgSeqVal);
			texts[0].distanceY = textMarginInPixel;
			return texts;
		}
	}
}
