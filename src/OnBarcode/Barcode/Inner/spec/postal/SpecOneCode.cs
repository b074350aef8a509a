using System;
using OnBarcode.Barcode.Inner.core;
using OnBarcode.Barcode.Inner.message;
using OnBarcode.Barcode.Inner.spec.util;

namespace OnBarcode.Barcode.Inner.spec.postal
{
	/// <summary>
	/// ONECODE, the USPS Intelligent Mail barcode (USPS-B-3200): a 20-digit tracking code (its
	/// second digit 0 to 4) and a 0, 5, 9 or 11 digit routing code, given as one string of 20, 25,
	/// 29 or 31 digits, drawn as 65 bars of four states. The codes make a 102-bit number, with an
	/// 11-bit CRC; the number gives ten codewords, the codewords ten 13-bit characters, and the
	/// bits of the characters the ascenders and descenders of the bars.
	/// </summary>
	public class SpecOneCode : BasicSpec
	{
		/// <summary>
		/// Each bar: the character and bit of its descender, then of its ascender.
		/// </summary>
		private static int[][] BarTable = {
			new int[] {7, 2, 4, 3}, new int[] {1, 10, 0, 0}, new int[] {9, 12, 2, 8}, new int[] {5, 5, 6, 11}, new int[] {8, 9, 3, 1},
			new int[] {0, 1, 5, 12}, new int[] {2, 5, 1, 8}, new int[] {4, 4, 9, 11}, new int[] {6, 3, 8, 10}, new int[] {3, 9, 7, 6},
			new int[] {5, 11, 1, 4}, new int[] {8, 5, 2, 12}, new int[] {9, 10, 0, 2}, new int[] {7, 1, 6, 7}, new int[] {3, 6, 4, 9},
			new int[] {0, 3, 8, 6}, new int[] {6, 4, 2, 7}, new int[] {1, 1, 9, 9}, new int[] {7, 10, 5, 2}, new int[] {4, 0, 3, 8},
			new int[] {6, 2, 0, 4}, new int[] {8, 11, 1, 0}, new int[] {9, 8, 3, 12}, new int[] {2, 6, 7, 7}, new int[] {5, 1, 4, 10},
			new int[] {1, 12, 6, 9}, new int[] {7, 3, 8, 0}, new int[] {5, 8, 9, 7}, new int[] {4, 6, 2, 10}, new int[] {3, 4, 0, 5},
			new int[] {8, 4, 5, 7}, new int[] {7, 11, 1, 9}, new int[] {6, 0, 9, 6}, new int[] {0, 6, 4, 8}, new int[] {2, 1, 3, 2},
			new int[] {5, 9, 8, 12}, new int[] {4, 11, 6, 1}, new int[] {9, 5, 7, 4}, new int[] {3, 3, 1, 2}, new int[] {0, 7, 2, 0},
			new int[] {1, 3, 4, 1}, new int[] {6, 10, 3, 5}, new int[] {8, 7, 9, 4}, new int[] {2, 11, 5, 6}, new int[] {0, 8, 7, 12},
			new int[] {4, 2, 8, 1}, new int[] {5, 10, 3, 0}, new int[] {9, 3, 0, 9}, new int[] {6, 5, 2, 4}, new int[] {7, 8, 1, 7},
			new int[] {5, 0, 4, 5}, new int[] {2, 3, 0, 10}, new int[] {6, 12, 9, 2}, new int[] {3, 11, 1, 6}, new int[] {8, 8, 7, 9},
			new int[] {5, 4, 0, 11}, new int[] {1, 5, 2, 2}, new int[] {9, 1, 4, 12}, new int[] {8, 3, 6, 6}, new int[] {7, 0, 3, 7},
			new int[] {4, 7, 7, 5}, new int[] {0, 12, 1, 11}, new int[] {2, 9, 9, 0}, new int[] {6, 8, 5, 3}, new int[] {3, 10, 8, 2} };

		private static int[] Table5of13 = buildTable(5, 1287);
		private static int[] Table2of13 = buildTable(2, 78);

		public SpecOneCode()
		{
			type = IBarcode.ONECODE;
			typeTwoWidth = false;
			intervalWidthRatio = 1;
			trackFullRatio = 1f / 3;
			ascenderFullRatio = 2f / 3;
			descenderFullRatio = 2f / 3;
			featureChecksum = FEATURE_UNSUPPORTED;
			featureQuietZone = FEATURE_OPTIONAL;
			featureBearerBar = FEATURE_UNSUPPORTED;
			featureHRI = FEATURE_OPTIONAL;
			quietZoneType = IBarcode.QUIETZONE_LEFTRIGHT;
		}

		/// <summary>
		/// The 13-bit characters with n bits set: a character and its bit reverse in pairs from
		/// the start, the characters that are their own reverse from the end.
		/// </summary>
		private static int[] buildTable(int n, int length)
		{
			int[] table = new int[length];
			int lower = 0, upper = length - 1;
			for (int count = 0; count < 8192; count++)
			{
				int bits = 0, reverse = 0;
				for (int i = 0; i < 13; i++)
				{
					bits += (count >> i) & 1;
					reverse |= ((count >> i) & 1) << (12 - i);
				}
				if (bits != n || reverse < count)
				{
					continue;
				}
				if (reverse == count)
				{
					table[upper--] = count;
				}
				else
				{
					table[lower++] = count;
					table[lower++] = reverse;
				}
			}
			return table;
		}

		protected override bool validate(int aCharVal)
		{
			return aCharVal >= '0' && aCharVal <= '9';
		}

		/// <summary>
		/// Returns null unless there are 20, 25, 29 or 31 digits with a second digit of 0 to 4.
		/// </summary>
		public override int[] validate(int[] srcValSeq)
		{
			int[] digits = UserInput.filterFunctionCharacter(srcValSeq);
			if (Array.IndexOf(new int[] { 20, 25, 29, 31 }, digits.Length) < 0 || digits[1] > '4')
			{
				return null;
			}
			return digits;
		}

		public override int[] convertCodeword(UserInput userInput)
		{
			return userInput.getValidMsgValSeq(true);
		}

		public override int[] appendCheckSum(int[] codewordSeq)
		{
			return codewordSeq;
		}

		public override AbstractBar[] translate(int[] codewordSeq)
		{
			// the routing code, then the tracking code, into a 13-byte number
			long routing = 0;
			for (int i = 20; i < codewordSeq.Length; i++)
			{
				routing = routing * 10 + codewordSeq[i] - '0';
			}
			if (codewordSeq.Length == 25)
			{
				routing += 1;
			}
			else if (codewordSeq.Length == 29)
			{
				routing += 100000 + 1;
			}
			else if (codewordSeq.Length == 31)
			{
				routing += 1000000000L + 100000 + 1;
			}
			byte[] number = new byte[13];
			for (int i = 0; i < 8; i++)
			{
				number[12 - i] = (byte) (routing >> (8 * i));
			}
			multiplyAdd(number, 10, codewordSeq[0] - '0');
			multiplyAdd(number, 5, codewordSeq[1] - '0');
			for (int i = 2; i < 20; i++)
			{
				multiplyAdd(number, 10, codewordSeq[i] - '0');
			}
			int fcs = crc11(number);

			int[] codewords = new int[10];
			codewords[9] = divide(number, 636);
			for (int i = 8; i > 0; i--)
			{
				codewords[i] = divide(number, 1365);
			}
			codewords[0] = divide(number, 659);
			codewords[9] *= 2;
			if ((fcs & 0x400) != 0)
			{
				codewords[0] += 659;
			}

			int[] characters = new int[10];
			for (int i = 0; i < 10; i++)
			{
				characters[i] = codewords[i] < 1287 ? Table5of13[codewords[i]] : Table2of13[codewords[i] - 1287];
				if ((fcs & (1 << i)) != 0)
				{
					characters[i] = ~characters[i] & 0x1FFF;
				}
			}

			AbstractBar[] bars = new AbstractBar[BarTable.Length];
			for (int i = 0; i < bars.Length; i++)
			{
				bool descender = ((characters[BarTable[i][0]] >> BarTable[i][1]) & 1) != 0;
				bool ascender = ((characters[BarTable[i][2]] >> BarTable[i][3]) & 1) != 0;
				bars[i] = new AbstractBar();
				if (descender && ascender)
				{
					bars[i].setTypeEx(AbstractBar.TYPEEX_FULL);
				}
				else if (ascender)
				{
					bars[i].setAscender(ascenderFullRatio);
				}
				else if (descender)
				{
					bars[i].setDescender(descenderFullRatio);
				}
				else
				{
					bars[i].setTracker(trackFullRatio);
				}
				bars[i].setInterval(i < bars.Length - 1);
			}
			return bars;
		}

		/// <summary>
		/// number = number * factor + add, on a big-endian byte array.
		/// </summary>
		private static void multiplyAdd(byte[] number, int factor, int add)
		{
			int carry = add;
			for (int i = number.Length - 1; i >= 0; i--)
			{
				int value = number[i] * factor + carry;
				number[i] = (byte) value;
				carry = value >> 8;
			}
		}

		/// <summary>
		/// number = number / divisor, on a big-endian byte array.
		/// </summary>
		/// <returns>The remainder.</returns>
		private static int divide(byte[] number, int divisor)
		{
			int remainder = 0;
			for (int i = 0; i < number.Length; i++)
			{
				int value = (remainder << 8) + number[i];
				number[i] = (byte) (value / divisor);
				remainder = value % divisor;
			}
			return remainder;
		}

		/// <summary>
		/// The 11-bit frame check sequence of the 102 bits of the number (polynomial 0xF35).
		/// </summary>
		private static int crc11(byte[] number)
		{
			int fcs = 0x7FF;
			for (int bit = 2; bit < 104; bit++)
			{
				int data = (number[bit / 8] << (3 + bit % 8)) & 0x400;
				fcs = ((fcs ^ data) & 0x400) != 0 ? (fcs << 1) ^ 0xF35 : fcs << 1;
				fcs &= 0x7FF;
			}
			return fcs;
		}

		public override PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			PaintableText[] texts = new PaintableText[1];
			texts[0] = new PaintableText();
			texts[0].textStr = ConvertUtil.convertToString(msgSeqVal);
			texts[0].distanceY = textMarginInPixel;
			return texts;
		}
	}
}
