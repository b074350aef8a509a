namespace Barcode.Codewords
{
	/// <summary>
	/// Reed-Solomon error correction over a Galois field given by its size and prime polynomial,
	/// with the generator roots alpha^1 to alpha^eccLen (Data Matrix ECC 200: 256 and 301).
	/// </summary>
	internal class ReedSolomon
	{
		/// <summary>
		/// Writes eccLen error correction codewords after the dataLen data codewords of block.
		/// The block needs one slot more than dataLen + eccLen: the shift register clears it.
		/// </summary>
		public void process(int[] block, int dataLen, int eccLen, int gfSize, int primPoly)
		{
			int[] log = new int[gfSize];
			int[] alog = new int[gfSize];
			int p = 1;
			for (int i = 0; i < gfSize - 1; i++)
			{
				alog[i] = p;
				log[p] = i;
				p <<= 1;
				if (p >= gfSize)
				{
					p ^= primPoly;
				}
			}

			// generator polynomial, gen[i] the factor of x^i, gen[eccLen] = 1
			int[] gen = new int[eccLen + 1];
			gen[0] = 1;
			for (int i = 1; i <= eccLen; i++)
			{
				for (int j = i; j >= 1; j--)
				{
					gen[j] = gen[j - 1] ^ multiply(gen[j], alog[i], log, alog, gfSize);
				}
				gen[0] = multiply(gen[0], alog[i], log, alog, gfSize);
			}

			for (int i = dataLen; i <= dataLen + eccLen; i++)
			{
				block[i] = 0;
			}
			for (int i = 0; i < dataLen; i++)
			{
				int k = block[dataLen] ^ block[i];
				for (int j = 0; j < eccLen; j++)
				{
					block[dataLen + j] = block[dataLen + j + 1] ^ multiply(k, gen[eccLen - j - 1], log, alog, gfSize);
				}
			}
		}

		private static int multiply(int a, int b, int[] log, int[] alog, int gfSize)
		{
			if (a == 0 || b == 0)
			{
				return 0;
			}
			return alog[(log[a] + log[b]) % (gfSize - 1)];
		}
	}
}
