using System;
using System.Collections;
using OnBarcode.Barcode.Inner.core;
using OnBarcode.Barcode.Inner.message;

namespace OnBarcode.Barcode.Inner.spec.pdf417
{
	/// <summary>
	/// Specification of PDF417 (ISO/IEC 15438): text, numeric and byte compaction, Macro PDF417
	/// control block, Reed-Solomon error correction over GF(929), and the rows of start pattern,
	/// row indicators, data codewords in the three clusters and stop pattern.
	/// </summary>
	public class SpecPDF417 : BasicSpec
	{
		// data modes, as PDF417DataMode numbers them; Customer (4) encodes as Auto
		private const int MODE_TEXT = 1;
		private const int MODE_NUMERIC = 2;
		private const int MODE_BYTE = 3;

		// mode latches, shifts and macro codewords
		protected const int LATCH_TEXT = 900;
		private const int LATCH_BYTE = 901;
		private const int LATCH_NUMERIC = 902;
		private const int SHIFT_BYTE = 913;
		private const int LATCH_BYTE_6 = 924;
		private const int MACRO_LAST_SEGMENT = 922;
		private const int MACRO_OPTIONAL_FIELD = 923;
		private const int MACRO_FIELD_SEGMENT_COUNT = 1;
		private const int MACRO_CONTROL_BLOCK = 928;

		// text compaction sub-modes and their switches
		private const int SUB_ALPHA = 0;
		private const int SUB_LOWER = 1;
		private const int SUB_MIXED = 2;
		private const int SUB_PUNCT = 3;
		private const int SW_PL = 25;
		private const int SW_LL = 27;
		private const int SW_ML = 28;
		private const int SW_AL = 28;
		private const int SW_AS = 27;
		private const int SW_PS = 29;
		private const int SW_PAL = 29;

		// characters of the mixed and punctuation sub-modes by value; 0 marks a switch
		private static readonly int[] MIXED = {
			48, 49, 50, 51, 52, 53, 54, 55, 56, 57, 38, 13, 9, 44, 58, 35, 45, 46, 36, 47,
			43, 37, 42, 61, 94, 0, 32, 0, 0, 0 };
		private static readonly int[] PUNCT = {
			59, 60, 62, 64, 91, 92, 93, 95, 96, 126, 33, 13, 9, 44, 58, 10, 45, 46, 36, 47,
			34, 124, 42, 40, 41, 63, 123, 125, 39, 0 };

		// start pattern (17 modules) and stop pattern (18 modules)
		private const int START_PATTERN = 0x1fea8;
		private const int STOP_PATTERN = 0x3fa29;

		/// <summary>
		/// Data mode, as PDF417DataMode numbers it.
		/// </summary>
		public int dataMode;
		/// <summary>
		/// Error correction level, 0 to 8.
		/// </summary>
		public int ecl;
		/// <summary>
		/// Rows asked for; grown as the data needs.
		/// </summary>
		public int rowCount;
		/// <summary>
		/// Data columns asked for; grown as the data needs.
		/// </summary>
		public int columnCount;
		/// <summary>
		/// Truncated PDF417: no right row indicator, a one-module stop pattern.
		/// </summary>
		public bool truncated;

		/// <summary>
		/// Macro PDF417 control block, or null; it follows the pad codewords.
		/// </summary>
		protected int[] macroBlock;
		/// <summary>
		/// Rows and data columns of the symbol, settled by appendCheckSum.
		/// </summary>
		protected int rows;
		protected int columns;
		/// <summary>
		/// PDF417 data starts in text compaction; MicroPDF417 data in byte compaction, so it
		/// latches to text first.
		/// </summary>
		protected bool startsInText = true;

		public SpecPDF417()
		{
			type = IBarcode.PDF417;
			typeTwoWidth = false;
			featureChecksum = BasicSpec.FEATURE_REQUIRED;
			featureQuietZone = BasicSpec.FEATURE_REQUIRED;
			featureBearerBar = BasicSpec.FEATURE_UNSUPPORTED;
			featureHRI = BasicSpec.FEATURE_UNSUPPORTED;
			quietZoneType = IBarcode.QUIETZONE_ROUND;
		}

		protected override bool validate(int aCharVal)
		{
			if (dataMode == MODE_NUMERIC)
			{
				return aCharVal >= '0' && aCharVal <= '9';
			}
			return aCharVal >= 0 && aCharVal <= 255;
		}

		public override int[] validate(int[] srcValSeq)
		{
			return srcValSeq;
		}

		/// <summary>
		/// Compact the message into data codewords as the data mode says, and build the Macro
		/// PDF417 control block from the control items.
		/// </summary>
		public override int[] convertCodeword(UserInput userInput)
		{
			int[] msg = userInput.getValidMsgValSeq(true);
			ArrayList cw = new ArrayList();
			if (dataMode == MODE_NUMERIC)
			{
				cw.Add(LATCH_NUMERIC);
				encodeNumeric(msg, 0, msg.Length, cw);
			}
			else if (dataMode == MODE_BYTE)
			{
				encodeByte(msg, 0, msg.Length, false, cw);
			}
			else
			{
				encodeAuto(msg, dataMode == MODE_TEXT, startsInText, cw);
			}
			macroBlock = createMacroBlock(userInput.getCtrlFuncMgr());
			return (int[])cw.ToArray(typeof(int));
		}

		/// <summary>
		/// Settle the size, add the length descriptor, pad codewords, the macro control block and
		/// the error correction codewords.
		/// </summary>
		public override int[] appendCheckSum(int[] codewordSeq)
		{
			int eccCount = 2 << Math.Max(0, Math.Min(8, ecl));
			int macroLen = macroBlock == null ? 0 : macroBlock.Length;
			int needed = 1 + codewordSeq.Length + macroLen + eccCount;
			if (needed > 928)
			{
				return null;
			}
			columns = Math.Max(1, Math.Min(30, columnCount));
			rows = Math.Max(3, Math.Min(90, rowCount));
			if (rows * columns > 928)
			{
				rows = 928 / columns;
			}
			while (rows * columns < needed)
			{
				if (rows < 90)
				{
					rows = Math.Min(90, (needed + columns - 1) / columns);
				}
				else
				{
					columns++;
				}
			}
			int[] data = new int[rows * columns - eccCount];
			data[0] = data.Length;
			Array.Copy(codewordSeq, 0, data, 1, codewordSeq.Length);
			for (int i = 1 + codewordSeq.Length; i < data.Length - macroLen; i++)
			{
				data[i] = LATCH_TEXT;
			}
			if (macroLen > 0)
			{
				Array.Copy(macroBlock, 0, data, data.Length - macroLen, macroLen);
			}
			return appendErrorCorrection(data, eccCount);
		}

		public override AbstractBar[] translate(int[] codewordSeq)
		{
			return null;
		}

		/// <summary>
		/// Lay the codewords out in rows: start pattern, left row indicator, data columns, right row
		/// indicator and stop pattern, the clusters 0, 3, 6 taking turns row by row.
		/// </summary>
		public override AbstractBar[][] translate2D(int[] codewordSeq)
		{
			AbstractBar[][] matrix = new AbstractBar[rows][];
			int eclValue = Math.Max(0, Math.Min(8, ecl)) * 3;
			for (int r = 0; r < rows; r++)
			{
				int cluster = r % 3;
				int group = (r / 3) * 30;
				int left, right;
				if (cluster == 0)
				{
					left = group + (rows - 1) / 3;
					right = group + columns - 1;
				}
				else if (cluster == 1)
				{
					left = group + eclValue + (rows - 1) % 3;
					right = group + (rows - 1) / 3;
				}
				else
				{
					left = group + columns - 1;
					right = group + eclValue + (rows - 1) % 3;
				}
				ArrayList modules = new ArrayList();
				appendModules(modules, START_PATTERN, 17);
				appendModules(modules, ClusterPatterns.PATTERNS[cluster][left], 17);
				for (int c = 0; c < columns; c++)
				{
					appendModules(modules, ClusterPatterns.PATTERNS[cluster][codewordSeq[r * columns + c]], 17);
				}
				if (truncated)
				{
					appendModules(modules, 1, 1);
				}
				else
				{
					appendModules(modules, ClusterPatterns.PATTERNS[cluster][right], 17);
					appendModules(modules, STOP_PATTERN, 18);
				}
				matrix[r] = toBars(modules);
			}
			return matrix;
		}

		public override PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			return null;
		}

		/// <summary>
		/// Append the error correction codewords of the Reed-Solomon code over GF(929) whose
		/// generator has the roots 3^1 .. 3^eccCount.
		/// </summary>
		protected static int[] appendErrorCorrection(int[] data, int eccCount)
		{
			int[] coef = new int[eccCount + 1];
			coef[0] = 1;
			int root = 1;
			for (int i = 1; i <= eccCount; i++)
			{
				root = root * 3 % 929;
				for (int j = i; j >= 0; j--)
				{
					coef[j] = ((j > 0 ? coef[j - 1] : 0) + 929 - coef[j] * root % 929) % 929;
				}
			}
			int[] ecc = new int[eccCount];
			for (int i = 0; i < data.Length; i++)
			{
				int feedback = (data[i] + ecc[eccCount - 1]) % 929;
				for (int j = eccCount - 1; j >= 1; j--)
				{
					ecc[j] = (ecc[j - 1] + 929 - feedback * coef[j] % 929) % 929;
				}
				ecc[0] = (929 - feedback * coef[0] % 929) % 929;
			}
			int[] result = new int[data.Length + eccCount];
			Array.Copy(data, 0, result, 0, data.Length);
			for (int j = 0; j < eccCount; j++)
			{
				result[data.Length + j] = (929 - ecc[eccCount - 1 - j]) % 929;
			}
			return result;
		}

		/// <summary>
		/// Append the low len bits of pattern, highest first, as modules (true for a bar).
		/// </summary>
		protected static void appendModules(ArrayList modules, int pattern, int len)
		{
			for (int i = len - 1; i >= 0; i--)
			{
				modules.Add(((pattern >> i) & 1) == 1);
			}
		}

		/// <summary>
		/// Turn a row of modules into bars and spaces, one element for each run.
		/// </summary>
		protected static AbstractBar[] toBars(ArrayList modules)
		{
			ArrayList bars = new ArrayList();
			int i = 0;
			while (i < modules.Count)
			{
				bool dark = (bool)modules[i];
				int run = 1;
				while (i + run < modules.Count && (bool)modules[i + run] == dark)
				{
					run++;
				}
				AbstractBar bar = new AbstractBar();
				bar.setType(dark ? AbstractBar.TYPE_BAR : AbstractBar.TYPE_SPACE);
				bar.setModuleWidth(run);
				bars.Add(bar);
				i += run;
			}
			return (AbstractBar[])bars.ToArray(typeof(AbstractBar));
		}

		/// <summary>
		/// Macro PDF417 control block: segment index, file ID, segment count and the last segment
		/// terminator, from the CTRL_ITEM_APPEND (index * 100000 + count) and file ID items.
		/// </summary>
		private static int[] createMacroBlock(CtrlFuncMgr mgr)
		{
			CtrlItem append = mgr.getMacroCtrlItem();
			if (append == null)
			{
				return null;
			}
			int index = append.getValue() / 100000;
			int count = append.getValue() % 100000;
			CtrlItem file = mgr.getFileIdCtrlItem();
			ArrayList cw = new ArrayList();
			cw.Add(MACRO_CONTROL_BLOCK);
			encodeNumeric(toDigits(index.ToString("00000")), 0, 5, cw);
			ArrayList fileId = new ArrayList();
			int fileValue = file == null ? 0 : file.getValue();
			do
			{
				fileId.Insert(0, fileValue % 900);
				fileValue /= 900;
			} while (fileValue > 0);
			cw.AddRange(fileId);
			if (count > 0)
			{
				cw.Add(MACRO_OPTIONAL_FIELD);
				cw.Add(MACRO_FIELD_SEGMENT_COUNT);
				string digits = count.ToString();
				encodeNumeric(toDigits(digits), 0, digits.Length, cw);
				if (index == count - 1)
				{
					cw.Add(MACRO_LAST_SEGMENT);
				}
			}
			return (int[])cw.ToArray(typeof(int));
		}

		private static int[] toDigits(string s)
		{
			int[] v = new int[s.Length];
			for (int i = 0; i < s.Length; i++)
			{
				v[i] = s[i];
			}
			return v;
		}

		/// <summary>
		/// Automatic compaction: numeric for 13 digits or more, text for 5 text characters or more
		/// (or all of the message), byte for the rest. In text mode only text and byte shifts.
		/// inText tells whether the data starts in text compaction.
		/// </summary>
		private static void encodeAuto(int[] msg, bool textOnly, bool inText, ArrayList cw)
		{
			int p = 0;
			int subMode = SUB_ALPHA;
			while (p < msg.Length)
			{
				int digitCount = textOnly ? 0 : countDigits(msg, p);
				if (digitCount >= 13)
				{
					cw.Add(LATCH_NUMERIC);
					inText = false;
					subMode = SUB_ALPHA;
					encodeNumeric(msg, p, digitCount, cw);
					p += digitCount;
					continue;
				}
				int textCount = countText(msg, p, textOnly);
				if (textCount >= 5 || (textCount > 0 && (textOnly || digitCount == msg.Length)))
				{
					if (!inText)
					{
						cw.Add(LATCH_TEXT);
						inText = true;
						subMode = SUB_ALPHA;
					}
					subMode = encodeText(msg, p, textCount, subMode, cw);
					p += textCount;
					continue;
				}
				int byteCount = textOnly ? 1 : Math.Max(1, countBytes(msg, p));
				if (byteCount == 1 && inText)
				{
					encodeByte(msg, p, 1, true, cw);
				}
				else
				{
					encodeByte(msg, p, byteCount, false, cw);
					inText = false;
					subMode = SUB_ALPHA;
				}
				p += byteCount;
			}
		}

		private static bool isText(int ch)
		{
			return (ch >= 'A' && ch <= 'Z') || (ch >= 'a' && ch <= 'z') || ch == ' '
				|| indexOf(MIXED, ch) >= 0 || indexOf(PUNCT, ch) >= 0;
		}

		private static int indexOf(int[] table, int ch)
		{
			return ch == 0 ? -1 : Array.IndexOf(table, ch);
		}

		private static int countDigits(int[] msg, int p)
		{
			int n = 0;
			while (p + n < msg.Length && msg[p + n] >= '0' && msg[p + n] <= '9')
			{
				n++;
			}
			return n;
		}

		private static int countText(int[] msg, int p, bool textOnly)
		{
			int idx = p;
			while (idx < msg.Length)
			{
				int digitCount = textOnly ? 0 : countDigits(msg, idx);
				if (digitCount >= 13)
				{
					break;
				}
				if (digitCount > 0)
				{
					idx += digitCount;
					continue;
				}
				if (!isText(msg[idx]))
				{
					break;
				}
				idx++;
			}
			return idx - p;
		}

		private static int countBytes(int[] msg, int p)
		{
			int idx = p;
			while (idx < msg.Length)
			{
				if (countDigits(msg, idx) >= 13)
				{
					break;
				}
				int t = 0;
				while (t < 5 && idx + t < msg.Length && isText(msg[idx + t]))
				{
					t++;
				}
				if (t >= 5)
				{
					break;
				}
				idx++;
			}
			return idx - p;
		}

		/// <summary>
		/// Text compaction of count characters from p, starting in the given sub-mode; returns the
		/// sub-mode it ends in. Two values a codeword, an odd value padded with PS.
		/// </summary>
		private static int encodeText(int[] msg, int p, int count, int subMode, ArrayList cw)
		{
			ArrayList values = new ArrayList();
			int idx = 0;
			while (idx < count)
			{
				int ch = msg[p + idx];
				bool upper = (ch >= 'A' && ch <= 'Z') || ch == ' ';
				bool lower = (ch >= 'a' && ch <= 'z') || ch == ' ';
				bool mixed = indexOf(MIXED, ch) >= 0;
				if (subMode == SUB_ALPHA)
				{
					if (upper)
					{
						values.Add(ch == ' ' ? 26 : ch - 'A');
					}
					else if (lower)
					{
						subMode = SUB_LOWER;
						values.Add(SW_LL);
						continue;
					}
					else if (mixed)
					{
						subMode = SUB_MIXED;
						values.Add(SW_ML);
						continue;
					}
					else
					{
						values.Add(SW_PS);
						values.Add(indexOf(PUNCT, ch));
					}
				}
				else if (subMode == SUB_LOWER)
				{
					if (lower)
					{
						values.Add(ch == ' ' ? 26 : ch - 'a');
					}
					else if (upper && idx + 1 < count && msg[p + idx + 1] >= 'A' && msg[p + idx + 1] <= 'Z')
					{	// two capitals or more: latch through mixed to alpha
						subMode = SUB_ALPHA;
						values.Add(SW_ML);
						values.Add(SW_AL);
						continue;
					}
					else if (upper)
					{
						values.Add(SW_AS);
						values.Add(ch - 'A');
					}
					else if (mixed)
					{
						subMode = SUB_MIXED;
						values.Add(SW_ML);
						continue;
					}
					else
					{
						values.Add(SW_PS);
						values.Add(indexOf(PUNCT, ch));
					}
				}
				else if (subMode == SUB_MIXED)
				{
					if (mixed)
					{
						values.Add(indexOf(MIXED, ch));
					}
					else if (upper)
					{
						subMode = SUB_ALPHA;
						values.Add(SW_AL);
						continue;
					}
					else if (lower)
					{
						subMode = SUB_LOWER;
						values.Add(SW_LL);
						continue;
					}
					else if (idx + 1 < count && indexOf(PUNCT, msg[p + idx + 1]) >= 0)
					{
						subMode = SUB_PUNCT;
						values.Add(SW_PL);
						continue;
					}
					else
					{
						values.Add(SW_PS);
						values.Add(indexOf(PUNCT, ch));
					}
				}
				else
				{
					if (indexOf(PUNCT, ch) >= 0)
					{
						values.Add(indexOf(PUNCT, ch));
					}
					else
					{
						subMode = SUB_ALPHA;
						values.Add(SW_PAL);
						continue;
					}
				}
				idx++;
			}
			for (int i = 0; i + 1 < values.Count; i += 2)
			{
				cw.Add((int)values[i] * 30 + (int)values[i + 1]);
			}
			if (values.Count % 2 != 0)
			{
				cw.Add((int)values[values.Count - 1] * 30 + SW_PS);
				if (subMode == SUB_PUNCT)
				{	// the pad is PAL in the punctuation sub-mode
					subMode = SUB_ALPHA;
				}
			}
			return subMode;
		}

		/// <summary>
		/// Numeric compaction: groups of up to 44 digits, each with a leading 1, in base 900.
		/// </summary>
		private static void encodeNumeric(int[] msg, int p, int count, ArrayList cw)
		{
			for (int start = 0; start < count; start += 44)
			{
				int len = Math.Min(44, count - start);
				int[] digits = new int[len + 1];
				digits[0] = 1;
				for (int i = 0; i < len; i++)
				{
					digits[i + 1] = msg[p + start + i] - '0';
				}
				ArrayList group = new ArrayList();
				bool zero = false;
				while (!zero)
				{
					int rem = 0;
					zero = true;
					for (int i = 0; i < digits.Length; i++)
					{
						int cur = rem * 10 + digits[i];
						digits[i] = cur / 900;
						rem = cur % 900;
						zero &= digits[i] == 0;
					}
					group.Insert(0, rem);
				}
				cw.AddRange(group);
			}
		}

		/// <summary>
		/// Byte compaction: a single byte after a shift from text, otherwise a latch (924 when the
		/// count is a multiple of 6), 6 bytes to 5 codewords in base 900 and one codeword a byte
		/// for the rest.
		/// </summary>
		private static void encodeByte(int[] msg, int p, int count, bool shift, ArrayList cw)
		{
			if (shift)
			{
				cw.Add(SHIFT_BYTE);
			}
			else
			{
				cw.Add(count % 6 == 0 ? LATCH_BYTE_6 : LATCH_BYTE);
			}
			int idx = p;
			while (p + count - idx >= 6)
			{
				long value = 0;
				for (int i = 0; i < 6; i++)
				{
					value = (value << 8) + (msg[idx + i] & 0xff);
				}
				int[] five = new int[5];
				for (int i = 4; i >= 0; i--)
				{
					five[i] = (int)(value % 900);
					value /= 900;
				}
				cw.AddRange(five);
				idx += 6;
			}
			for (; idx < p + count; idx++)
			{
				cw.Add(msg[idx] & 0xff);
			}
		}
	}
}
