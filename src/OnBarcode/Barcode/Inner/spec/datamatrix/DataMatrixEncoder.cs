using System.Collections.Generic;
using Barcode.Codewords;
using OnBarcode.Barcode.Inner.message;

namespace OnBarcode.Barcode.Inner.spec.datamatrix
{
	/// <summary>
	/// Data Matrix encodation of a message into data codewords: ASCII, C40, Text, X12, EDIFACT
	/// and Base 256, with FNC1, structured append, ECI, reader programming and the 05/06 macros.
	/// Every segment ends in ASCII encodation, so pad and function codewords may follow it.
	/// </summary>
	public class DataMatrixEncoder
	{
		private const int LATCH_C40 = 230;
		private const int LATCH_BASE256 = 231;
		private const int FNC1 = 232;
		private const int STRUCTURED_APPEND = 233;
		private const int READER_PROGRAMMING = 234;
		private const int UPPER_SHIFT = 235;
		private const int MACRO_05 = 236;
		private const int MACRO_06 = 237;
		private const int LATCH_X12 = 238;
		private const int LATCH_TEXT = 239;
		private const int LATCH_EDIFACT = 240;
		private const int ECI = 241;
		private const int UNLATCH = 254;

		/// <summary>Data mode, one of the SpecDataMatrix MODE_ values.</summary>
		public int sysMode;

		private List<int> codewords = new List<int>();

		/// <summary>
		/// Encodes the valid message and its control items; leaves no codewords when the control
		/// items are out of range or a character does not fit the mode.
		/// </summary>
		public void processMessage(UserInput userInput)
		{
			codewords.Clear();
			int[] message = userInput.getValidMsgValSeq(true);
			CtrlFuncMgr ctrl = userInput.getCtrlFuncMgr();
			if (!encodeHeader(ctrl))
			{
				codewords.Clear();
				return;
			}
			CtrlItem separator = ctrl.getCtrlItem(UserInput.ENCODE_FNC1_VALUE);
			int start = 0;
			for (int pos = 0; pos <= message.Length; pos++)
			{
				CtrlItem eci = ctrl.getECICtrlItem(pos);
				bool fnc1 = separator != null && separator.getPos() == pos;
				if (eci == null && !fnc1)
				{
					continue;
				}
				if (!encodeSegment(message, start, pos))
				{
					codewords.Clear();
					return;
				}
				start = pos;
				if (fnc1)
				{
					codewords.Add(FNC1);
				}
				if (eci != null)
				{
					encodeECI(eci.getValue());
				}
			}
			if (!encodeSegment(message, start, message.Length))
			{
				codewords.Clear();
			}
		}

		/// <summary>Number of data codewords, 0 when the message could not be encoded.</summary>
		public int getLength()
		{
			return codewords.Count;
		}

		/// <summary>The data codewords, before padding and error correction.</summary>
		public int[] getValues()
		{
			return codewords.ToArray();
		}

		/// <summary>
		/// Structured append, then reader programming or a macro (~3, ~5, ~6 at the start), then
		/// FNC1: in first position, or in second position after its application indicator (two
		/// digits for 1 to 99, the letter of value - 100 above that).
		/// </summary>
		private bool encodeHeader(CtrlFuncMgr ctrl)
		{
			CtrlItem append = ctrl.getMacroCtrlItem();
			if (append != null)
			{
				int index = append.getValue() >> 16;
				int count = append.getValue() & 0xFFFF;
				CtrlItem file = ctrl.getFileIdCtrlItem();
				int fileId = file == null ? 0 : file.getValue();
				if (count < 2 || count > 16 || index < 1 || index > count || fileId < 0 || fileId >= 254 * 254)
				{
					return false;
				}
				codewords.Add(STRUCTURED_APPEND);
				codewords.Add(((index - 1) << 4) | (17 - count));
				codewords.Add(fileId / 254 + 1);
				codewords.Add(fileId % 254 + 1);
			}
			if (isAtStart(ctrl.getCtrlItem(UserInput.ENCODE_READER_PROG_VALUE)))
			{
				codewords.Add(READER_PROGRAMMING);
			}
			if (isAtStart(ctrl.getCtrlItem(UserInput.ENCODE_MACRO_5_VALUE)))
			{
				codewords.Add(MACRO_05);
			}
			else if (isAtStart(ctrl.getCtrlItem(UserInput.ENCODE_MACRO_6_VALUE)))
			{
				codewords.Add(MACRO_06);
			}
			CtrlItem second = ctrl.getCtrlItem(UserInput.ENCODE_FNC1_2ND_VALUE);
			if (ctrl.getCtrlItem(UserInput.ENCODE_FNC1_1ST_VALUE) != null || (second != null && second.getValue() == 0))
			{
				codewords.Add(FNC1);
			}
			else if (second != null)
			{
				int indicator = second.getValue();
				if (indicator < 100)
				{
					codewords.Add(indicator + 130);
				}
				else if ((indicator >= 165 && indicator <= 190) || (indicator >= 197 && indicator <= 222))
				{
					codewords.Add(indicator - 100 + 1);
				}
				else
				{
					return false;
				}
				codewords.Add(FNC1);
			}
			return true;
		}

		private static bool isAtStart(CtrlItem item)
		{
			return item != null && item.getPos() == 0;
		}

		private void encodeECI(int value)
		{
			codewords.Add(ECI);
			if (value < 127)
			{
				codewords.Add(value + 1);
			}
			else if (value < 16383)
			{
				codewords.Add((value - 127) / 254 + 128);
				codewords.Add((value - 127) % 254 + 1);
			}
			else
			{
				codewords.Add((value - 16383) / 64516 + 192);
				codewords.Add((value - 16383) / 254 % 254 + 1);
				codewords.Add((value - 16383) % 254 + 1);
			}
		}

		/// <summary>
		/// Encodes message[start..end) in the data mode; Auto takes the mode that gives the fewest
		/// codewords, and so does Customer, which leaves the choice to the encoder.
		/// </summary>
		private bool encodeSegment(int[] message, int start, int end)
		{
			if (start == end)
			{
				return true;
			}
			if (sysMode != SpecDataMatrix.MODE_AUTO && sysMode != SpecDataMatrix.MODE_CUSTOMER)
			{
				List<int> encoded = encodeSegment(message, start, end, sysMode);
				if (encoded == null)
				{
					return false;
				}
				codewords.AddRange(encoded);
				return true;
			}
			List<int> best = null;
			for (int mode = SpecDataMatrix.MODE_ASCII; mode <= SpecDataMatrix.MODE_BASE256; mode++)
			{
				List<int> encoded = encodeSegment(message, start, end, mode);
				if (encoded != null && (best == null || encoded.Count < best.Count))
				{
					best = encoded;
				}
			}
			if (best == null)
			{
				return false;
			}
			codewords.AddRange(best);
			return true;
		}

		/// <summary>The codewords of the segment in one mode, or null when a character does not fit it.</summary>
		private List<int> encodeSegment(int[] message, int start, int end, int mode)
		{
			switch (mode)
			{
				case SpecDataMatrix.MODE_ASCII:
					return encodeASCII(message, start, end);
				case SpecDataMatrix.MODE_C40:
				case SpecDataMatrix.MODE_TEXT:
				case SpecDataMatrix.MODE_X12:
					return encodeTriples(message, start, end, mode);
				case SpecDataMatrix.MODE_EDIFACT:
					return encodeEdifact(message, start, end);
				default:
					return encodeBase256(message, start, end);
			}
		}

		/// <summary>ASCII: two digits in one codeword, characters above 127 after Upper Shift.</summary>
		private List<int> encodeASCII(int[] message, int start, int end)
		{
			List<int> result = new List<int>();
			for (int i = start; i < end; i++)
			{
				int c = message[i];
				if (c > 255)
				{
					return null;
				}
				if (i + 1 < end && isDigit(c) && isDigit(message[i + 1]))
				{
					result.Add((c - '0') * 10 + message[i + 1] - '0' + 130);
					i++;
				}
				else if (c > 127)
				{
					result.Add(UPPER_SHIFT);
					result.Add(c - 128 + 1);
				}
				else
				{
					result.Add(c + 1);
				}
			}
			return result;
		}

		private static bool isDigit(int c)
		{
			return c >= '0' && c <= '9';
		}

		/// <summary>
		/// C40, Text and X12 pack three values in two codewords. Values left over at the end make
		/// a last triple with Shift 1 padding when two are left (C40 and Text), else their
		/// characters go to ASCII after the unlatch.
		/// </summary>
		private List<int> encodeTriples(int[] message, int start, int end, int mode)
		{
			List<int> values = new List<int>();
			List<int> charEnds = new List<int>();
			for (int i = start; i < end; i++)
			{
				if (!addTripleValues(values, message[i], mode))
				{
					return null;
				}
				charEnds.Add(values.Count);
			}
			int tail = end;
			while (values.Count % 3 == 1 || (values.Count % 3 == 2 && mode == SpecDataMatrix.MODE_X12))
			{
				// the last character moves to ASCII
				tail--;
				charEnds.RemoveAt(charEnds.Count - 1);
				int kept = charEnds.Count == 0 ? 0 : charEnds[charEnds.Count - 1];
				values.RemoveRange(kept, values.Count - kept);
			}
			if (values.Count % 3 == 2)
			{
				values.Add(0);
			}
			List<int> result = new List<int>();
			if (values.Count > 0)
			{
				result.Add(mode == SpecDataMatrix.MODE_C40 ? LATCH_C40 : (mode == SpecDataMatrix.MODE_TEXT ? LATCH_TEXT : LATCH_X12));
				for (int i = 0; i < values.Count; i += 3)
				{
					int packed = 1600 * values[i] + 40 * values[i + 1] + values[i + 2] + 1;
					result.Add(packed >> 8);
					result.Add(packed & 0xFF);
				}
				result.Add(UNLATCH);
			}
			result.AddRange(encodeASCII(message, tail, end));
			return result;
		}

		/// <summary>Appends the values of one character; false when the mode has none for it.</summary>
		private static bool addTripleValues(List<int> values, int c, int mode)
		{
			if (mode == SpecDataMatrix.MODE_X12)
			{
				int x12 = c == 13 ? 0 : (c == '*' ? 1 : (c == '>' ? 2 : (c == ' ' ? 3 : -1)));
				if (isDigit(c))
				{
					x12 = c - '0' + 4;
				}
				else if (c >= 'A' && c <= 'Z')
				{
					x12 = c - 'A' + 14;
				}
				if (x12 < 0)
				{
					return false;
				}
				values.Add(x12);
				return true;
			}
			if (c > 255)
			{
				return false;
			}
			if (c > 127)
			{
				// Shift 2, Upper Shift
				values.Add(1);
				values.Add(30);
				c -= 128;
			}
			// Text swaps the cases of the C40 sets
			if (mode == SpecDataMatrix.MODE_TEXT && c >= 'A' && c <= 'Z')
			{
				c += 'a' - 'A';
			}
			else if (mode == SpecDataMatrix.MODE_TEXT && c >= 'a' && c <= 'z')
			{
				c -= 'a' - 'A';
			}
			if (c == ' ')
			{
				values.Add(3);
			}
			else if (isDigit(c))
			{
				values.Add(c - '0' + 4);
			}
			else if (c >= 'A' && c <= 'Z')
			{
				values.Add(c - 'A' + 14);
			}
			else if (c < 32)
			{
				values.Add(0);
				values.Add(c);
			}
			else if (c <= 47)
			{
				values.Add(1);
				values.Add(c - 33);
			}
			else if (c <= 64)
			{
				values.Add(1);
				values.Add(c - 58 + 15);
			}
			else if (c <= 95)
			{
				values.Add(1);
				values.Add(c - 91 + 22);
			}
			else
			{
				values.Add(2);
				values.Add(c - 96);
			}
			return true;
		}

		/// <summary>
		/// EDIFACT packs four values in three codewords. The segment takes a multiple of four
		/// characters less one, so the unlatch closes its last group; the rest goes to ASCII.
		/// </summary>
		private List<int> encodeEdifact(int[] message, int start, int end)
		{
			for (int i = start; i < end; i++)
			{
				if (message[i] < 32 || message[i] > 94)
				{
					return null;
				}
			}
			int len = end - start < 3 ? 0 : (end - start + 1) / 4 * 4 - 1;
			List<int> result = new List<int>();
			if (len > 0)
			{
				result.Add(LATCH_EDIFACT);
				int[] packed = Base64Packer.EncodeSixBitGroups(message, start, len);
				for (int i = 1; i <= packed[0]; i++)
				{
					result.Add(packed[i]);
				}
			}
			result.AddRange(encodeASCII(message, start + len, end));
			return result;
		}

		/// <summary>Base 256: a length field and the bytes, randomised by their codeword position.</summary>
		private List<int> encodeBase256(int[] message, int start, int end)
		{
			for (int i = start; i < end; i++)
			{
				if (message[i] > 255)
				{
					return null;
				}
			}
			List<int> result = new List<int>();
			result.Add(LATCH_BASE256);
			int[] built = CodewordBuilder.BuildCodewordSequence(message, start, end - start, codewords.Count + 1);
			for (int i = 1; i <= built[0]; i++)
			{
				result.Add(built[i]);
			}
			return result;
		}
	}
}
