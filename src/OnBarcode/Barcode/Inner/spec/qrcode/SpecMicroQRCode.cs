using System;
using System.Collections.Generic;
using OnBarcode.Barcode.Inner.core;
using OnBarcode.Barcode.Inner.message;

namespace OnBarcode.Barcode.Inner.spec.qrcode
{
	/// <summary>
	/// Micro QR Code: versions M1 to M4 with their error correction levels, numbered 0 to 7 as
	/// MicroQRCodeVersion numbers them (the symbol number of the format information), numeric,
	/// alphanumeric, byte and Kanji segments, one finder pattern and the best of four masks. The
	/// version given grows to the smallest that holds the data at the same or a higher level.
	/// </summary>
	public class SpecMicroQRCode : SpecQRCode
	{
		// By symbol number M1, M2-L, M2-M, M3-L, M3-M, M4-L, M4-M, M4-Q: the version M1 to M4, the
		// level (error detection only, L, M, Q), data bits and error correction codewords.
		private static readonly int[] MICRO_VERSION = { 1, 2, 2, 3, 3, 4, 4, 4 };
		private static readonly int[] LEVEL = { 0, 1, 2, 1, 2, 1, 2, 3 };
		private static readonly int[] DATA_BITS = { 20, 40, 32, 84, 68, 128, 112, 80 };
		private static readonly int[] EC_CODEWORDS = { 2, 5, 6, 6, 8, 8, 10, 14 };
		// Character count bits by segment mode and version M1 to M4; 0 where the mode is missing.
		private static readonly int[,] COUNT_BITS = { { 3, 4, 5, 6 }, { 0, 3, 4, 5 }, { 0, 0, 4, 5 }, { 0, 0, 3, 4 } };
		// The four Micro QR masks are the QR Code masks 1, 4, 6 and 7.
		private static readonly int[] MASKS = { 1, 4, 6, 7 };

		public SpecMicroQRCode()
		{
			type = 105;
			version = 0;
		}

		protected override int countBits(int mode, int ver)
		{
			return COUNT_BITS[mode, ver - 1];
		}

		protected override int modeIndicatorLength(int ver)
		{
			return ver - 1;
		}

		protected override int modeIndicator(int mode)
		{
			return mode;
		}

		/// <summary>
		/// The data codewords in the first symbol number from the one given, at its level or
		/// higher, that holds the data; null when none does.
		/// </summary>
		public override int[] convertCodeword(UserInput userInput)
		{
			int[] units = toUnits(userInput.getValidMsgValSeq(true), userInput.getCtrlFuncMgr().getCtrlItem(UserInput.ENCODE_SJIS_VALUE) != null);
			if (units == null)
			{
				return null;
			}
			int first = Math.Min(Math.Max(version, 0), 7);
			for (int s = first; s < 8; s++)
			{
				List<bool> bits = new List<bool>();
				if (LEVEL[s] >= LEVEL[first] && appendSegments(bits, units, 0, units.Length, MICRO_VERSION[s]) && bits.Count <= DATA_BITS[s])
				{
					this.version = s;
					return toCodewords(bits, DATA_BITS[s], MICRO_VERSION[s] * 2 + 1);
				}
			}
			return null;
		}

		/// <summary>
		/// Append the error correction codewords of the single block; a last data codeword of 4
		/// bits counts as a byte with its low half zero.
		/// </summary>
		public override int[] appendCheckSum(int[] codewordSeq)
		{
			int[] ec = reedSolomon(codewordSeq, EC_CODEWORDS[version]);
			int[] result = new int[codewordSeq.Length + ec.Length];
			Array.Copy(codewordSeq, result, codewordSeq.Length);
			Array.Copy(ec, 0, result, codewordSeq.Length, ec.Length);
			return result;
		}

		/// <summary>
		/// The module matrix: finder pattern, timing patterns on the top row and left column, the
		/// codewords in the masked data area, and the format information of the best mask.
		/// </summary>
		public override AbstractBar[][] translate2D(int[] codewords)
		{
			size = MICRO_VERSION[version] * 2 + 9;
			modules = new bool[size, size];
			function = new bool[size, size];
			drawFinder(3, 3);
			for (int i = 8; i < size; i++)
			{
				setFunction(0, i, i % 2 == 0);
				setFunction(i, 0, i % 2 == 0);
			}
			for (int i = 1; i <= 8; i++)
			{
				setFunction(8, i, false);
				setFunction(i, 8, false);
			}
			int half = DATA_BITS[version] % 8 != 0 ? DATA_BITS[version] / 8 : -1;
			placeBits(codewords, DATA_BITS[version] + EC_CODEWORDS[version] * 8, false, half);
			int best = 0;
			int bestScore = -1;
			for (int mask = 0; mask < 4; mask++)
			{
				applyMask(MASKS[mask]);
				int right = 0, bottom = 0;
				for (int i = 1; i < size; i++)
				{
					right += modules[i, size - 1] ? 1 : 0;
					bottom += modules[size - 1, i] ? 1 : 0;
				}
				int score = right <= bottom ? right * 16 + bottom : bottom * 16 + right;
				if (score > bestScore)
				{
					best = mask;
					bestScore = score;
				}
				applyMask(MASKS[mask]);
			}
			applyMask(MASKS[best]);
			int bits = formatBits((version << 2) | best, 0x4445);
			for (int i = 0; i < 8; i++)
			{
				setFunction(i + 1, 8, bit(bits, i));
			}
			for (int i = 8; i < 15; i++)
			{
				setFunction(8, 15 - i, bit(bits, i));
			}
			return toBars();
		}
	}
}
