using System.Collections.Generic;
using OnBarcode.Barcode.Inner.message;

namespace Code128
{
	/// <summary>
	/// Encodation of Code 128: character values to codewords, choosing the code sets.
	/// </summary>
	internal class Code128Utils
	{
		private const int SHIFT = 98;
		private const int CODE_C = 99;
		private const int CODE_B = 100;
		private const int CODE_A = 101;
		private const int FNC1 = 102;
		private const int START_A = 103;

		/// <summary>
		/// Convert character values to Code 128 codewords, start value first. Code set C takes
		/// runs of four or more digits (two when they are the whole message), code set A control
		/// characters and code set B lower case; a single character of the other of A and B is
		/// shifted.
		/// </summary>
		/// <param name="values">ASCII values 0 to 127, and UserInput.ENCODE_FNC1_VALUE for FNC1.</param>
		/// <param name="ean128">Whether the symbol is GS1-128: FNC1 follows the start value.</param>
		/// <returns>The codewords without the check value, or null for a value Code 128 cannot
		/// encode.</returns>
		public static int[] convertToCodewords(int[] values, bool ean128)
		{
			List<int> codewords = new List<int>();
			// A leading FNC1 of the message is the one GS1-128 puts after the start value.
			int i = (ean128 && values.Length > 0 && values[0] == UserInput.ENCODE_FNC1_VALUE) ? 1 : 0;
			int set = chooseSet(values, i, -1);
			codewords.Add(START_A + (CODE_A - set));
			if (ean128)
			{
				codewords.Add(FNC1);
			}
			while (i < values.Length)
			{
				int value = values[i];
				if (value == UserInput.ENCODE_FNC1_VALUE)
				{
					codewords.Add(FNC1);
					i++;
					continue;
				}
				if (value < 0 || value > 127)
				{
					return null;
				}
				int next = chooseSet(values, i, set);
				if (next != set)
				{
					if (set != CODE_C && next != CODE_C && i + 1 < values.Length && fits(values[i + 1], set))
					{
						// one character of the other set
						codewords.Add(SHIFT);
						codewords.Add(toValue(value, next));
						i++;
						continue;
					}
					codewords.Add(next);
					set = next;
				}
				if (set == CODE_C)
				{
					codewords.Add((value - '0') * 10 + values[i + 1] - '0');
					i += 2;
				}
				else
				{
					codewords.Add(toValue(value, set));
					i++;
				}
			}
			return codewords.ToArray();
		}

		/// <summary>
		/// The code set for the character at a position, given the current set (-1 at the start).
		/// </summary>
		private static int chooseSet(int[] values, int pos, int set)
		{
			int digits = 0;
			while (pos + digits < values.Length && isDigit(values[pos + digits]))
			{
				digits++;
			}
			if (set == CODE_C ? digits >= 2 : (digits >= 4 && digits % 2 == 0) || (set == -1 && digits == 2 && pos + 2 == values.Length))
			{
				return CODE_C;
			}
			if (set == CODE_A || set == CODE_B)
			{
				if (pos < values.Length && fits(values[pos], set))
				{
					return set;
				}
			}
			// the first character that only one of A and B holds decides
			for (int i = pos; i < values.Length; i++)
			{
				if (values[i] >= 0 && values[i] < 32)
				{
					return CODE_A;
				}
				if (values[i] >= 96 && values[i] <= 127)
				{
					return CODE_B;
				}
			}
			return CODE_B;
		}

		private static bool isDigit(int value)
		{
			return value >= '0' && value <= '9';
		}

		private static bool fits(int value, int set)
		{
			if (value == UserInput.ENCODE_FNC1_VALUE)
			{
				return true;
			}
			return set == CODE_A ? value >= 0 && value < 96 : value >= 32 && value <= 127;
		}

		private static int toValue(int value, int set)
		{
			return (set == CODE_A && value < 32) ? value + 64 : value - 32;
		}
	}
}
