using System;

namespace OnBarcode.Barcode.Inner.spec.util
{
	/// <summary>
	/// Conversions between codeword values and the text shown under a symbol.
	/// </summary>
	public class ConvertUtil
	{
		/// <summary>
		/// Convert character values to a string, one character a value.
		/// </summary>
		/// <param name="values">Character values.</param>
		/// <returns>The string, or null for no values.</returns>
		public static string convertToString(int[] values)
		{
			if (values == null)
			{
				return null;
			}
			char[] chars = new char[values.Length];
			for (int i = 0; i < values.Length; i++)
			{
				chars[i] = (char) values[i];
			}
			return new string(chars);
		}

		/// <summary>
		/// Append one check value to a codeword sequence.
		/// </summary>
		/// <param name="codewords">Codeword sequence.</param>
		/// <param name="checksum">Check value to append.</param>
		/// <returns>A new sequence with the check value last.</returns>
		public static int[] appendChecksum(int[] codewords, int checksum)
		{
			int[] result = new int[codewords.Length + 1];
			Array.Copy(codewords, 0, result, 0, codewords.Length);
			result[codewords.Length] = checksum;
			return result;
		}
	}
}
