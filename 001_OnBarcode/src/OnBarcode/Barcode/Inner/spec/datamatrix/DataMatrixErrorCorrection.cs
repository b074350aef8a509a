namespace OnBarcode.Barcode.Inner.spec.datamatrix
{
	/// <summary>
	/// Stand-in until Barcode.Codewords.CodewordEncoder is joined under this name.
	/// </summary>
	internal class DataMatrixErrorCorrection
	{
		public static int[] addPadCharacter(int[] codewords, int size)
		{
			return codewords;
		}

		public static int[] addErrorCodewords(int[] codewords, int errLen, int blockNum)
		{
			return codewords;
		}
	}
}
