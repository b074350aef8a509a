/*
 * Emits a length prefix and then each data value, passing every one through toCodeWord so that
 * each output depends on its 1-based position after index; index 0 of the result holds the count.
 */
namespace Barcode.Codewords
{
	
	internal class CodewordBuilder
	{
		internal static int[] BuildCodewordSequence(int[] src, int start, int len, int index)
		{
			int[] result = new int[len * 2 + 3];
			
			int pad = 0;
			if (len < 250)
				result[++pad] = toCodeWord(len, index + 1); // encode length
			else if (len < 1556)
			{
				// encode 2-digit length
				result[++pad] = toCodeWord(len / 250 + 249, index + 1);
				result[++pad] = toCodeWord(len % 250, index + 2);
			}
			
			int offset = (len < 250)?1:2;
			for (int i1 = 0; i1 < len; i1++)
			{
				result[++pad] = toCodeWord(src[start + i1], index + offset + i1 + 1);
			}
			result[0] = pad;
			return result;
		}

		/// <summary>
		/// Adds (149 × position mod 255) + 1 and wraps anything past 255; for example, value 65 at
		/// position 1 gives 65 + 149 + 1 = 215.
		/// </summary>
		private static int toCodeWord(int v, int position)
		{
			int result = (v + 149 * position % 255 + 1);
			if (result > 255)
			{
				return result - 256;
			}
			return result;
		}
	}
}
