using System;
using System.Collections.Generic;
using System.Text;
using OnBarcode.Barcode.Inner.core;
using OnBarcode.Barcode.Inner.message;

namespace OnBarcode.Barcode.Inner.spec.qrcode
{
	/// <summary>
	/// QR Code (ISO/IEC 18004), versions 1 to 40: numeric, alphanumeric, byte and Kanji segments
	/// with the ECI, FNC1 and structured append headers, Reed-Solomon blocks, the function patterns
	/// and the best of the eight masks. The version given grows to the smallest that holds the data.
	/// </summary>
	public class SpecQRCode : BasicSpec
	{
		public const int MODE_AUTO = 0;
		public const int MODE_NUMERIC = 1;
		public const int MODE_ALPHANUMERIC = 2;
		public const int MODE_BYTE = 3;
		public const int MODE_KANJI = 4;

		/// <summary>Encodation mode, as QRCodeDataMode numbers them; Customer encodes as Auto.</summary>
		public int dataMode;
		/// <summary>Version 1 to 40; after convertCodeword, the version the symbol takes.</summary>
		public int version;
		/// <summary>Error correction level L, M, Q, H as 0 to 3.</summary>
		public int ecl;
		/// <summary>Parity byte of the structured append header.</summary>
		public int parity;

		/// <summary>Values of the alphanumeric mode, in the order of the standard.</summary>
		private const string ALPHANUMERIC_CHARS = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ $%*+-./:";

		// Segment modes, the index of the tables below: numeric, alphanumeric, byte, Kanji.
		private static readonly int[] MODE_INDICATOR = { 1, 2, 4, 8 };
		private static readonly int[,] COUNT_BITS = { { 10, 12, 14 }, { 9, 11, 13 }, { 8, 16, 16 }, { 8, 10, 12 } };
		// Cost of one character in sixths of a bit, for the choice of segments.
		private static readonly int[] CHAR_COST = { 20, 33, 48, 78 };
		private const int INFINITE = int.MaxValue / 4;

		// Error correction codewords per block and number of blocks, by level L, M, Q, H and version.
		private static readonly int[,] EC_CODEWORDS = {
			{ 0, 7, 10, 15, 20, 26, 18, 20, 24, 30, 18, 20, 24, 26, 30, 22, 24, 28, 30, 28, 28, 28, 28, 30, 30, 26, 28, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30 },
			{ 0, 10, 16, 26, 18, 24, 16, 18, 22, 22, 26, 30, 22, 22, 24, 24, 28, 28, 26, 26, 26, 26, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28 },
			{ 0, 13, 22, 18, 26, 18, 24, 18, 22, 20, 24, 28, 26, 24, 20, 30, 24, 28, 28, 26, 30, 28, 30, 30, 30, 30, 28, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30 },
			{ 0, 17, 28, 22, 16, 22, 28, 26, 26, 24, 28, 24, 28, 22, 24, 24, 30, 28, 28, 26, 28, 30, 24, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30 }
		};
		private static readonly int[,] EC_BLOCKS = {
			{ 0, 1, 1, 1, 1, 1, 2, 2, 2, 2, 4, 4, 4, 4, 4, 6, 6, 6, 6, 7, 8, 8, 9, 9, 10, 12, 12, 12, 13, 14, 15, 16, 17, 18, 19, 19, 20, 21, 22, 24, 25 },
			{ 0, 1, 1, 1, 2, 2, 4, 4, 4, 5, 5, 5, 8, 9, 9, 10, 10, 11, 13, 14, 16, 17, 17, 18, 20, 21, 23, 25, 26, 28, 29, 31, 33, 35, 37, 38, 40, 43, 45, 47, 49 },
			{ 0, 1, 1, 2, 2, 4, 4, 6, 6, 8, 8, 8, 10, 12, 16, 12, 17, 16, 18, 21, 20, 23, 23, 25, 27, 29, 34, 34, 35, 38, 40, 43, 45, 48, 51, 53, 56, 59, 62, 65, 68 },
			{ 0, 1, 1, 2, 4, 4, 4, 5, 6, 8, 8, 11, 11, 16, 16, 18, 16, 19, 21, 25, 25, 25, 34, 30, 32, 35, 37, 40, 42, 45, 48, 51, 54, 57, 60, 63, 66, 70, 74, 77, 80 }
		};
		// Level bits of the format information, by level L, M, Q, H.
		private static readonly int[] FORMAT_LEVEL_BITS = { 1, 0, 3, 2 };

		/// <summary>Whether FNC1 is in effect: a '%' in alphanumeric mode is then doubled.</summary>
		private bool fnc1;
		/// <summary>Dark modules of the symbol being drawn.</summary>
		protected bool[,] modules;
		/// <summary>Modules of the function patterns, which take no data and no mask.</summary>
		protected bool[,] function;
		/// <summary>Modules on a side.</summary>
		protected int size;

		public SpecQRCode()
		{
			type = IBarcode.QRCODE;
			defaultBarWidth = 3;
			defaultBarHeight = 3;
			typeTwoWidth = false;

			featureChecksum = BasicSpec.FEATURE_REQUIRED;
			featureQuietZone = BasicSpec.FEATURE_REQUIRED;
			featureBearerBar = BasicSpec.FEATURE_UNSUPPORTED;
			featureHRI = BasicSpec.FEATURE_UNSUPPORTED;
			quietZoneType = IBarcode.QUIETZONE_ROUND;

			dataMode = MODE_AUTO;
			version = 1;
			ecl = 0;
		}

		/// <summary>
		/// A value above 255 is a Kanji character, as Unicode or as its Shift JIS code; whether it
		/// has a Shift JIS code is known in convertCodeword.
		/// </summary>
		protected override bool validate(int aCharVal)
		{
			switch (dataMode)
			{
				case MODE_NUMERIC:
					return aCharVal >= '0' && aCharVal <= '9';
				case MODE_ALPHANUMERIC:
					return aCharVal >= 0 && aCharVal < 128 && ALPHANUMERIC_CHARS.IndexOf((char) aCharVal) >= 0;
				case MODE_KANJI:
					return aCharVal > 255 && aCharVal <= 0xFFFF;
				default:
					return aCharVal >= 0 && aCharVal <= 0xFFFF;
			}
		}

		public override int[] validate(int[] srcValSeq)
		{
			return srcValSeq;
		}

		/// <summary>
		/// The data codewords, with the structured append, ECI and FNC1 headers from the control
		/// items, in the smallest version from the one given that holds them; null when none does.
		/// </summary>
		public override int[] convertCodeword(UserInput userInput)
		{
			CtrlFuncMgr ctrl = userInput.getCtrlFuncMgr();
			int[] units = toUnits(userInput.getValidMsgValSeq(true), ctrl.getCtrlItem(UserInput.ENCODE_SJIS_VALUE) != null);
			if (units == null)
			{
				return null;
			}
			CtrlItem fnc1Item = ctrl.getFNC1CtrlItem();
			this.fnc1 = fnc1Item != null;
			List<bool> bits = null;
			for (int v = Math.Min(Math.Max(version, 1), 40); v <= 40; v++)
			{
				// the character count lengths change at versions 10 and 27 only
				if (bits == null || v == 10 || v == 27)
				{
					bits = encodeData(units, ctrl, fnc1Item, v);
					if (bits == null)
					{
						return null;
					}
				}
				int capacity = dataCodewords(v) * 8;
				if (bits.Count <= capacity)
				{
					this.version = v;
					return toCodewords(bits, capacity, 4);
				}
			}
			return null;
		}

		private List<bool> encodeData(int[] units, CtrlFuncMgr ctrl, CtrlItem fnc1Item, int ver)
		{
			List<bool> bits = new List<bool>();
			CtrlItem append = ctrl.getMacroCtrlItem();
			if (append != null)
			{
				// symbol index and count packed as (index << 16) + count; the index counts from 0
				int index = append.getValue() >> 16;
				int count = append.getValue() & 0xFFFF;
				if (count < 1 || count > 16 || index < 0 || index >= count)
				{
					return null;
				}
				appendBits(bits, 3, 4);
				appendBits(bits, index, 4);
				appendBits(bits, count - 1, 4);
				appendBits(bits, parity & 0xFF, 8);
			}
			CtrlItem eci = ctrl.getECICtrlItem(0);
			if (eci != null && !appendECI(bits, eci.getValue()))
			{
				return null;
			}
			if (fnc1Item != null)
			{
				if (fnc1Item.getType() != UserInput.ENCODE_FNC1_2ND_VALUE)
				{	// first position, also for a plain [FNC1] escape
					appendBits(bits, 5, 4);
				}
				else
				{
					// the application indicator: 00 to 99, or a letter as its code plus 100
					int ai = fnc1Item.getValue();
					if (!(ai >= 0 && ai <= 99 || ai >= 165 && ai <= 190 || ai >= 197 && ai <= 222))
					{
						return null;
					}
					appendBits(bits, 9, 4);
					appendBits(bits, ai, 8);
				}
			}
			// an ECI at a position of the data ends the segments before it
			int start = 0;
			for (int pos = 1; pos <= units.Length; pos++)
			{
				eci = pos < units.Length ? ctrl.getECICtrlItem(pos) : null;
				if (eci == null && pos < units.Length)
				{
					continue;
				}
				if (!appendSegments(bits, units, start, pos, ver) || eci != null && !appendECI(bits, eci.getValue()))
				{
					return null;
				}
				start = pos;
			}
			return bits;
		}

		private static bool appendECI(List<bool> bits, int value)
		{
			appendBits(bits, 7, 4);
			if (value >= 0 && value < 128)
			{
				appendBits(bits, value, 8);
			}
			else if (value >= 128 && value < 16384)
			{
				appendBits(bits, 0x8000 | value, 16);
			}
			else if (value >= 16384 && value < 1000000)
			{
				appendBits(bits, 0xC00000 | value, 24);
			}
			else
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Message values as the units of the segments: bytes, and Kanji characters as their Shift
		/// JIS codes; null when a value above 255 is not a Kanji character.
		/// </summary>
		/// <param name="shiftJis">True when the values above 255 are Shift JIS codes already (~9 escapes).</param>
		protected static int[] toUnits(int[] values, bool shiftJis)
		{
			int[] units = new int[values.Length];
			Encoding sjis = null;
			for (int i = 0; i < values.Length; i++)
			{
				int code = values[i];
				if (code > 255 && !shiftJis)
				{
					try
					{
						if (sjis == null)
						{
							sjis = Encoding.GetEncoding("shift_jis", EncoderFallback.ExceptionFallback, DecoderFallback.ExceptionFallback);
						}
						byte[] bytes = sjis.GetBytes(new char[] { (char) code });
						code = bytes.Length == 2 ? (bytes[0] << 8) | bytes[1] : -1;
					}
					catch (Exception)
					{
						code = -1;
					}
				}
				if (code > 255 && !isKanji(code) || code < 0)
				{
					return null;
				}
				units[i] = code;
			}
			return units;
		}

		private static bool isKanji(int code)
		{
			int low = code & 0xFF;
			return (code >= 0x8140 && code <= 0x9FFC || code >= 0xE040 && code <= 0xEBBF) && low >= 0x40 && low <= 0xFC && low != 0x7F;
		}

		/// <summary>
		/// Bits of the character count of a segment mode (0 numeric to 3 Kanji) in a version; 0 when
		/// the version has no such mode.
		/// </summary>
		protected virtual int countBits(int mode, int ver)
		{
			return COUNT_BITS[mode, ver < 10 ? 0 : (ver < 27 ? 1 : 2)];
		}

		/// <summary>
		/// Length of the mode indicator in a version.
		/// </summary>
		protected virtual int modeIndicatorLength(int ver)
		{
			return 4;
		}

		/// <summary>
		/// Mode indicator of a segment mode (0 numeric to 3 Kanji).
		/// </summary>
		protected virtual int modeIndicator(int mode)
		{
			return MODE_INDICATOR[mode];
		}

		private bool canEncode(int mode, int unit)
		{
			switch (mode)
			{
				case 0:
					return unit >= '0' && unit <= '9';
				case 1:
					return unit < 128 && ALPHANUMERIC_CHARS.IndexOf((char) unit) >= 0;
				case 2:
					return true;
				default:
					return unit > 255;
			}
		}

		private int charCost(int mode, int unit)
		{
			bool twice = mode == 1 && fnc1 && unit == '%' || mode == 2 && unit > 255;
			return twice ? 2 * CHAR_COST[mode] : CHAR_COST[mode];
		}

		/// <summary>
		/// Append the segments of units [start, end): in the given data mode, or, in automatic mode,
		/// the modes that give the fewest bits. False when a unit has no mode.
		/// </summary>
		protected bool appendSegments(List<bool> bits, int[] units, int start, int end, int ver)
		{
			int n = end - start;
			int[] modes = new int[n];
			int forced = dataMode >= MODE_NUMERIC && dataMode <= MODE_KANJI ? dataMode - 1 : -1;
			if (forced >= 0)
			{
				for (int i = 0; i < n; i++)
				{
					if (!canEncode(forced, units[start + i]) || countBits(forced, ver) == 0)
					{
						return false;
					}
					modes[i] = forced;
				}
			}
			else if (!chooseModes(units, start, modes, ver))
			{
				return false;
			}
			for (int i = 0; i < n; )
			{
				int j = i;
				while (j < n && modes[j] == modes[i])
				{
					j++;
				}
				appendSegment(bits, modes[i], units, start + i, start + j, ver);
				i = j;
			}
			return true;
		}

		private bool chooseModes(int[] units, int start, int[] modes, int ver)
		{
			int n = modes.Length;
			int[,] from = new int[n, 4];
			int[] cost = new int[4];
			for (int i = 0; i < n; i++)
			{
				int[] next = new int[4];
				for (int m = 0; m < 4; m++)
				{
					next[m] = INFINITE;
					if (!canEncode(m, units[start + i]) || countBits(m, ver) == 0)
					{
						continue;
					}
					int header = (modeIndicatorLength(ver) + countBits(m, ver)) * 6;
					int best = i == 0 ? header : cost[m];
					from[i, m] = i == 0 ? -1 : m;
					for (int p = 0; i > 0 && p < 4; p++)
					{
						if (p != m && cost[p] + header < best)
						{
							best = cost[p] + header;
							from[i, m] = p;
						}
					}
					next[m] = Math.Min(INFINITE, best + charCost(m, units[start + i]));
				}
				cost = next;
			}
			int last = 0;
			for (int m = 1; m < 4; m++)
			{
				if (cost[m] < cost[last])
				{
					last = m;
				}
			}
			if (n > 0 && cost[last] >= INFINITE)
			{
				return false;
			}
			for (int i = n - 1; i >= 0; i--)
			{
				modes[i] = last;
				last = from[i, last];
			}
			return true;
		}

		private void appendSegment(List<bool> bits, int mode, int[] units, int start, int end, int ver)
		{
			List<int> values = new List<int>();
			for (int i = start; i < end; i++)
			{
				int unit = units[i];
				if (mode == 1 && fnc1 && unit == '%')
				{
					values.Add(unit);
				}
				if (mode == 2 && unit > 255)
				{
					values.Add(unit >> 8);
					unit &= 0xFF;
				}
				values.Add(unit);
			}
			appendBits(bits, modeIndicator(mode), modeIndicatorLength(ver));
			appendBits(bits, values.Count, countBits(mode, ver));
			int k = 0;
			switch (mode)
			{
				case 0:
					for (; k + 2 < values.Count; k += 3)
					{
						appendBits(bits, (values[k] - '0') * 100 + (values[k + 1] - '0') * 10 + values[k + 2] - '0', 10);
					}
					if (k + 1 < values.Count)
					{
						appendBits(bits, (values[k] - '0') * 10 + values[k + 1] - '0', 7);
					}
					else if (k < values.Count)
					{
						appendBits(bits, values[k] - '0', 4);
					}
					break;
				case 1:
					for (; k + 1 < values.Count; k += 2)
					{
						appendBits(bits, ALPHANUMERIC_CHARS.IndexOf((char) values[k]) * 45 + ALPHANUMERIC_CHARS.IndexOf((char) values[k + 1]), 11);
					}
					if (k < values.Count)
					{
						appendBits(bits, ALPHANUMERIC_CHARS.IndexOf((char) values[k]), 6);
					}
					break;
				case 2:
					foreach (int value in values)
					{
						appendBits(bits, value, 8);
					}
					break;
				default:
					foreach (int value in values)
					{
						int code = value - (value >= 0xE040 ? 0xC140 : 0x8140);
						appendBits(bits, (code >> 8) * 0xC0 + (code & 0xFF), 13);
					}
					break;
			}
		}

		/// <summary>
		/// Append the lowest <paramref name="length"/> bits of a value, the highest first.
		/// </summary>
		protected static void appendBits(List<bool> bits, int value, int length)
		{
			for (int i = length - 1; i >= 0; i--)
			{
				bits.Add(((value >> i) & 1) != 0);
			}
		}

		/// <summary>
		/// Close the bits with the terminator of <paramref name="terminator"/> bits, pad them to the
		/// capacity with zero bits and pad codewords, and group them in 8-bit codewords (a last
		/// codeword of 4 bits takes the high half).
		/// </summary>
		protected static int[] toCodewords(List<bool> bits, int capacity, int terminator)
		{
			bits = new List<bool>(bits);
			appendBits(bits, 0, Math.Min(terminator, capacity - bits.Count));
			while (bits.Count % 8 != 0 && bits.Count < capacity)
			{
				bits.Add(false);
			}
			for (int pad = 0xEC; bits.Count + 8 <= capacity; pad ^= 0xEC ^ 0x11)
			{
				appendBits(bits, pad, 8);
			}
			appendBits(bits, 0, capacity - bits.Count);
			int[] codewords = new int[(capacity + 7) / 8];
			for (int i = 0; i < bits.Count; i++)
			{
				if (bits[i])
				{
					codewords[i / 8] |= 0x80 >> (i % 8);
				}
			}
			return codewords;
		}

		private static int rawCodewords(int ver)
		{
			int modules = (16 * ver + 128) * ver + 64;
			if (ver >= 2)
			{
				int align = ver / 7 + 2;
				modules -= (25 * align - 10) * align - 55;
				if (ver >= 7)
				{
					modules -= 36;
				}
			}
			return modules / 8;
		}

		private int dataCodewords(int ver)
		{
			return rawCodewords(ver) - EC_CODEWORDS[ecl, ver] * EC_BLOCKS[ecl, ver];
		}

		/// <summary>
		/// Split the data codewords into the blocks of the version and level, add each block's
		/// error correction codewords, and interleave them.
		/// </summary>
		public override int[] appendCheckSum(int[] codewordSeq)
		{
			int blocks = EC_BLOCKS[ecl, version];
			int ecLength = EC_CODEWORDS[ecl, version];
			int total = rawCodewords(version);
			int shortBlocks = blocks - total % blocks;
			int shortData = total / blocks - ecLength;
			int[][] data = new int[blocks][];
			int[][] ec = new int[blocks][];
			for (int b = 0, k = 0; b < blocks; b++)
			{
				data[b] = new int[shortData + (b < shortBlocks ? 0 : 1)];
				Array.Copy(codewordSeq, k, data[b], 0, data[b].Length);
				k += data[b].Length;
				ec[b] = reedSolomon(data[b], ecLength);
			}
			int[] result = new int[total];
			int n = 0;
			for (int i = 0; i <= shortData; i++)
			{
				for (int b = 0; b < blocks; b++)
				{
					if (i < data[b].Length)
					{
						result[n++] = data[b][i];
					}
				}
			}
			for (int i = 0; i < ecLength; i++)
			{
				for (int b = 0; b < blocks; b++)
				{
					result[n++] = ec[b][i];
				}
			}
			return result;
		}

		/// <summary>
		/// Reed-Solomon error correction codewords over GF(256), polynomial 0x11D, generator roots
		/// 2^0 to 2^(length-1).
		/// </summary>
		protected static int[] reedSolomon(int[] data, int length)
		{
			int[] generator = new int[length];
			generator[length - 1] = 1;
			for (int i = 0, root = 1; i < length; i++, root = multiply(root, 2))
			{
				for (int j = 0; j < length; j++)
				{
					generator[j] = multiply(generator[j], root) ^ (j + 1 < length ? generator[j + 1] : 0);
				}
			}
			int[] result = new int[length];
			foreach (int value in data)
			{
				int factor = value ^ result[0];
				Array.Copy(result, 1, result, 0, length - 1);
				result[length - 1] = 0;
				for (int j = 0; j < length; j++)
				{
					result[j] ^= multiply(generator[j], factor);
				}
			}
			return result;
		}

		private static int multiply(int x, int y)
		{
			int z = 0;
			for (int i = 7; i >= 0; i--)
			{
				z = (z << 1) ^ ((z >> 7) * 0x11D);
				z ^= ((y >> i) & 1) * x;
			}
			return z;
		}

		public override AbstractBar[] translate(int[] codewordSeq)
		{
			return null;
		}

		/// <summary>
		/// The module matrix: function patterns, the codewords in the masked data area, and the
		/// format and version information of the best mask.
		/// </summary>
		public override AbstractBar[][] translate2D(int[] codewords)
		{
			size = version * 4 + 17;
			modules = new bool[size, size];
			function = new bool[size, size];
			drawFinder(3, 3);
			drawFinder(size - 4, 3);
			drawFinder(3, size - 4);
			for (int i = 8; i < size - 8; i++)
			{
				setFunction(6, i, i % 2 == 0);
				setFunction(i, 6, i % 2 == 0);
			}
			int[] align = alignmentPositions();
			for (int i = 0; i < align.Length; i++)
			{
				for (int j = 0; j < align.Length; j++)
				{
					// none where a finder pattern is
					if (!(i == 0 && j == 0 || i == 0 && j == align.Length - 1 || i == align.Length - 1 && j == 0))
					{
						int r = align[i], c = align[j];
						for (int dr = -2; dr <= 2; dr++)
						{
							for (int dc = -2; dc <= 2; dc++)
							{
								setFunction(r + dr, c + dc, Math.Max(Math.Abs(dr), Math.Abs(dc)) != 1);
							}
						}
					}
				}
			}
			drawFormat(0);
			drawVersion();
			placeBits(codewords, codewords.Length * 8, true);
			int best = 0;
			int bestPenalty = int.MaxValue;
			for (int mask = 0; mask < 8; mask++)
			{
				applyMask(mask);
				drawFormat(mask);
				int p = penalty();
				if (p < bestPenalty)
				{
					best = mask;
					bestPenalty = p;
				}
				applyMask(mask);
			}
			applyMask(best);
			drawFormat(best);
			return toBars();
		}

		private int[] alignmentPositions()
		{
			if (version == 1)
			{
				return new int[0];
			}
			int count = version / 7 + 2;
			int step = version == 32 ? 26 : (version * 4 + count * 2 + 1) / (count * 2 - 2) * 2;
			int[] positions = new int[count];
			positions[0] = 6;
			for (int i = count - 1, pos = size - 7; i >= 1; i--, pos -= step)
			{
				positions[i] = pos;
			}
			return positions;
		}

		/// <summary>
		/// Set a module of a function pattern.
		/// </summary>
		protected void setFunction(int row, int col, bool dark)
		{
			modules[row, col] = dark;
			function[row, col] = true;
		}

		/// <summary>
		/// Draw a finder pattern centred on a module, with its separator where it lies in the symbol.
		/// </summary>
		protected void drawFinder(int row, int col)
		{
			for (int dr = -4; dr <= 4; dr++)
			{
				for (int dc = -4; dc <= 4; dc++)
				{
					int d = Math.Max(Math.Abs(dr), Math.Abs(dc));
					int r = row + dr, c = col + dc;
					if (r >= 0 && r < size && c >= 0 && c < size)
					{
						setFunction(r, c, d != 2 && d != 4);
					}
				}
			}
		}

		private void drawFormat(int mask)
		{
			int bits = formatBits((FORMAT_LEVEL_BITS[ecl] << 3) | mask, 0x5412);
			for (int i = 0; i <= 5; i++)
			{
				setFunction(i, 8, bit(bits, i));
			}
			setFunction(7, 8, bit(bits, 6));
			setFunction(8, 8, bit(bits, 7));
			setFunction(8, 7, bit(bits, 8));
			for (int i = 9; i < 15; i++)
			{
				setFunction(8, 14 - i, bit(bits, i));
			}
			for (int i = 0; i < 8; i++)
			{
				setFunction(8, size - 1 - i, bit(bits, i));
			}
			for (int i = 8; i < 15; i++)
			{
				setFunction(size - 15 + i, 8, bit(bits, i));
			}
			setFunction(size - 8, 8, true);
		}

		/// <summary>
		/// The 15 bits of format information: 5 data bits, their BCH code, and the XOR mask.
		/// </summary>
		protected static int formatBits(int data, int xorMask)
		{
			int rem = data;
			for (int i = 0; i < 10; i++)
			{
				rem = (rem << 1) ^ ((rem >> 9) * 0x537);
			}
			return ((data << 10) | rem) ^ xorMask;
		}

		/// <summary>
		/// Whether bit <paramref name="i"/> of a value is set.
		/// </summary>
		protected static bool bit(int value, int i)
		{
			return ((value >> i) & 1) != 0;
		}

		private void drawVersion()
		{
			if (version < 7)
			{
				return;
			}
			int rem = version;
			for (int i = 0; i < 12; i++)
			{
				rem = (rem << 1) ^ ((rem >> 11) * 0x1F25);
			}
			int bits = (version << 12) | rem;
			for (int i = 0; i < 18; i++)
			{
				int a = size - 11 + i % 3, b = i / 3;
				setFunction(b, a, bit(bits, i));
				setFunction(a, b, bit(bits, i));
			}
		}

		/// <summary>
		/// Place the first <paramref name="count"/> bits of the codewords in the data area, in pairs
		/// of columns from the right, upwards and downwards in turn; a codeword of 4 bits at index
		/// <paramref name="halfIndex"/> gives only its high half.
		/// </summary>
		protected void placeBits(int[] codewords, int count, bool skipTimingColumn, int halfIndex = -1)
		{
			List<bool> bits = new List<bool>();
			for (int i = 0; i < codewords.Length; i++)
			{
				appendBits(bits, i == halfIndex ? codewords[i] >> 4 : codewords[i], i == halfIndex ? 4 : 8);
			}
			int k = 0;
			bool upward = true;
			for (int right = size - 1; right >= 1; right -= 2)
			{
				if (skipTimingColumn && right == 6)
				{
					right = 5;
				}
				for (int vert = 0; vert < size; vert++)
				{
					int row = upward ? size - 1 - vert : vert;
					for (int j = 0; j < 2; j++)
					{
						if (!function[row, right - j] && k < count && k < bits.Count)
						{
							modules[row, right - j] = bits[k++];
						}
					}
				}
				upward = !upward;
			}
		}

		/// <summary>
		/// Turn the data modules that mask pattern <paramref name="mask"/> selects.
		/// </summary>
		protected void applyMask(int mask)
		{
			for (int r = 0; r < size; r++)
			{
				for (int c = 0; c < size; c++)
				{
					if (!function[r, c] && maskBit(mask, r, c))
					{
						modules[r, c] = !modules[r, c];
					}
				}
			}
		}

		/// <summary>
		/// Whether mask pattern <paramref name="mask"/> turns the module at a row and column.
		/// </summary>
		private static bool maskBit(int mask, int r, int c)
		{
			switch (mask)
			{
				case 0: return (r + c) % 2 == 0;
				case 1: return r % 2 == 0;
				case 2: return c % 3 == 0;
				case 3: return (r + c) % 3 == 0;
				case 4: return (r / 2 + c / 3) % 2 == 0;
				case 5: return r * c % 2 + r * c % 3 == 0;
				case 6: return (r * c % 2 + r * c % 3) % 2 == 0;
				default: return ((r + c) % 2 + r * c % 3) % 2 == 0;
			}
		}

		/// <summary>
		/// Penalty of the masked symbol by the four rules of the standard: runs of five or more of
		/// one colour, 2x2 blocks, finder-like patterns, and the share of dark modules.
		/// </summary>
		private int penalty()
		{
			int result = 0;
			int dark = 0;
			for (int i = 0; i < size; i++)
			{
				int runRow = 1, runCol = 1;
				for (int j = 0; j < size; j++)
				{
					if (modules[i, j])
					{
						dark++;
					}
					if (j > 0)
					{
						runRow = modules[i, j] == modules[i, j - 1] ? runRow + 1 : 1;
						runCol = modules[j, i] == modules[j - 1, i] ? runCol + 1 : 1;
						result += (runRow == 5 ? 3 : (runRow > 5 ? 1 : 0)) + (runCol == 5 ? 3 : (runCol > 5 ? 1 : 0));
					}
					if (i > 0 && j > 0 && modules[i, j] == modules[i - 1, j] && modules[i, j] == modules[i, j - 1] && modules[i, j] == modules[i - 1, j - 1])
					{
						result += 3;
					}
					if (j + 6 < size)
					{
						result += finderLike(i, j, 0, 1) + finderLike(j, i, 1, 0);
					}
				}
			}
			result += Math.Abs(dark * 2 - size * size) * 10 / (size * size) * 10;
			return result;
		}

		private int finderLike(int r, int c, int dr, int dc)
		{
			bool[] pattern = { true, false, true, true, true, false, true };
			for (int k = 0; k < 7; k++)
			{
				if (modules[r + k * dr, c + k * dc] != pattern[k])
				{
					return 0;
				}
			}
			return lightRun(r - 4 * dr, c - 4 * dc, dr, dc) || lightRun(r + 7 * dr, c + 7 * dc, dr, dc) ? 40 : 0;
		}

		private bool lightRun(int r, int c, int dr, int dc)
		{
			for (int k = 0; k < 4; k++, r += dr, c += dc)
			{
				if (r >= 0 && r < size && c >= 0 && c < size && modules[r, c])
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// The modules as rows of bars (dark) and spaces, one module wide each.
		/// </summary>
		protected AbstractBar[][] toBars()
		{
			AbstractBar[][] matrix = new AbstractBar[size][];
			for (int r = 0; r < size; r++)
			{
				matrix[r] = new AbstractBar[size];
				for (int c = 0; c < size; c++)
				{
					matrix[r][c] = new AbstractBar();
					matrix[r][c].setType(modules[r, c] ? AbstractBar.TYPE_BAR : AbstractBar.TYPE_SPACE);
				}
			}
			return matrix;
		}

		public override PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			return null;
		}
	}
}
