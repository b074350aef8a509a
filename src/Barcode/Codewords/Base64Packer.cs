/*
 * Packs a slice of character codes into bytes. Each code becomes a six-bit value and a 0x1f
 * terminator is appended. Each group of four values becomes three bytes, and index 0 of the result
 * holds the byte count.
 */
namespace Barcode.Codewords
{
	internal class Base64Packer
	{
		internal static int[] EncodeSixBitGroups(int[] src, int start, int len)
		{
			int[] full = new int[len * 4];
			
			int count = 0;
			for (int index = 0; index < len; index++)
			{
				int one = src[start + index];
				full[count++] = toValue(one);
			}
			full[count++] = 0x1f;
			int fullLen = count;
				
			int[] result = new int[fullLen + 10];
			
			count = 0;
			for (int rindex = 0; rindex < fullLen / 4; rindex++)
			{
				// Example: values 1, 2, 3, 4 give 270532, which splits into the bytes 4, 32 and
				// 196.
				int value1 = (full[rindex * 4] << 18) + (full[rindex * 4 + 1] << 12) + (full[rindex * 4 + 2] << 6) + full[rindex * 4 + 3];
				result[++count] = ((value1 >> 16) & 0xFF);
				result[++count] = ((value1 >> 8) & 0xFF);
				result[++count] = (value1 & 0xFF);
			}
			// A leftover of one, two or three values is left-aligned into one, two or three bytes,
			// with the unused low bits left at zero.
			int rem = fullLen % 4;
			int start2 = 4 * (fullLen / 4);
			if (rem == 1)
			{
				int value2 = (full[start2 + 0] << 2);
				result[++count] = (value2 & 0xFF);
			}
			else if (rem == 2)
			{
				int value2 = ((full[start2 + 0] << 10) + (full[start2 + 1] << 4));
				result[++count] = ((value2 >> 8) & 0xFF);
				result[++count] = (value2 & 0xFF);
			}
			else if (rem == 3)
			{
				int value2 = ((full[start2 + 0] << 18) + (full[start2 + 1] << 12) + (full[start2 + 2] << 6));
				result[++count] = ((value2 >> 16) & 0xFF);
				result[++count] = ((value2 >> 8) & 0xFF);
				result[++count] = (value2 & 0xFF);
			}
			result[0] = count;
			return result;
		}
		
		/// <summary>
		/// Codes 0x40–0x5e drop to 0–0x1e, codes 0x20–0x3f keep their value, and anything else
		/// becomes 0.
		/// </summary>
		private static int toValue(int v)
		{
			if ((v >= 0x40) && (v <= 0x5e))
				return v - 0x40;
			if ((v >= 0x20) && (v <= 0x3f))
				return v;
			return 0;
		}
	}
}
