/*
 * Fills a codeword list up to a target size and appends error-correction codewords from
 * ReedSolomon.process. The data is dealt round-robin into blocks, each block is processed, and the
 * block outputs are interleaved back into one array.
 */
using System;
namespace Barcode.Codewords
{
	
	internal class DataMatrixErrorCorrection
	{
		/// <summary>
		/// size must be at least codewords.Length. The first added slot gets PadCodeword, and each
		/// later slot gets a value derived from its 1-based position.
		/// </summary>
		public static int[] addPadCharacter(int[] codewords, int size)
		{
			int[] padded = new int[size];
			for (int i1 = 0; i1 < codewords.Length; i1++)
			{
				padded[i1] = codewords[i1];
			}
			for (int i = codewords.Length; i < size; i++)
			{
				if (i == codewords.Length)
				{
					padded[i] = PadCodeword;
				}
				else
				{
					// Example: i = 5 gives 149 × 6 mod 253 + 1 = 136; since 136 + 129 exceeds 254,
					// the slot gets 11.
					int randNum = 149 * (i + 1) % 253 + 1;
					padded[i] = randNum + 129 <= 254?randNum + 129:randNum - 125;
				}
			}
			return padded;
		}
		
		public static int[] addErrorCodewords(int[] codewords, int errLen, int blockNum)
		{
			ReedSolomon erc = new ReedSolomon();

			int[] encoded = new int[codewords.Length + errLen];
			int[] result;
			if (blockNum == 1)
			{
				result = new int[codewords.Length + errLen + 1];
				Array.Copy(codewords, 0, result, 0, codewords.Length);
				// The check values are read from the slots after the data, so the copy keeps the
				// data followed by errLen check codewords.
				erc.process(result, codewords.Length, errLen, 256, 301);
				Array.Copy(result, 0, encoded, 0, encoded.Length);
				return encoded;
			}
			if (blockNum == 10)
			{
				// Blocks 0–7 hold 156 data codewords and blocks 8–9 hold 155, each with 62 check
				// codewords. That makes 1558 data plus 620 check codewords, 2178 in all.
				int[][] messageBlock = new int[10][];

				int k;
				for (k = 0; k < 10; k++)
				{
					messageBlock[k] = new int[219];
				}
				for (k = 0; k < codewords.Length; k++)
				{
					messageBlock[k % blockNum][k / blockNum] = codewords[k];
				}
				for (int l = 0; l < blockNum; l++)
				{
					if (l < 8)
					{
						erc.process(messageBlock[l], 156, 62, 256, 301);
					}
					else
					{
						erc.process(messageBlock[l], 155, 62, 256, 301);
					}
				}
				int index = 0;
				for (int m = 0; m < 218; m++)
				{
					for (int n = 0; n < blockNum; n++)
					{
						// Blocks 8 and 9 fill only positions 0–216, so position 217 is taken from
						// blocks 0–7 alone.
						if ((n < 8) || (m != 217))
						{
							encoded[index++] = messageBlock[n][m];
						}
					}
				}
				
				return encoded;
			}
			// Integer division gives each block an equal share. Codeword i goes to block i mod
			// blockNum at position i / blockNum.
			int blockSize = codewords.Length / blockNum;
			int errSize = errLen / blockNum;
			int[][] messageBlocks = new int[blockNum][];
			
			int i1;
			for (i1 = 0; i1 < blockNum; i1++)
			{
				messageBlocks[i1] = new int[blockSize + errSize + 1];
			}
			for (i1 = 0; i1 < codewords.Length; i1++)
			{
				messageBlocks[i1 % blockNum][i1 / blockNum] = codewords[i1];
			}
			for (i1 = 0; i1 < blockNum; i1++)
			{
				erc.process(messageBlocks[i1], blockSize, errSize, 256, 301);
			}
			int index2 = 0;
			for (int i2 = 0; i2 < blockSize + errSize; i2++)
			{
				for (int j2 = 0; j2 < blockNum; j2++)
				{
					encoded[index2++] = messageBlocks[j2][i2];
				}
			}
			
			return encoded;
		}
		
		internal static int ModulusMedium = 1558;
		
		internal static int PadCodeword = 129;
		internal static int TextLatchCodeword = 230;
		internal static int ByteLatchCodeword = 231;
		
		internal static int NumericLatchCodeword = 232;
		
		internal static int ShiftCodeword = 233;
		
		internal static int EciCodeword = 234;
		
		internal static int MacroCodewordOne = 235;
		
		internal static int MacroCodewordTwo = 236;
		
		internal static int ReservedCodewordA = 237;
		
		internal static int ReservedCodewordB = 238;
		
		internal static int ReservedCodewordC = 239;
		
		internal static int ReservedCodewordD = 240;
		
		internal static int ReservedCodewordE = 241;
	}
}
