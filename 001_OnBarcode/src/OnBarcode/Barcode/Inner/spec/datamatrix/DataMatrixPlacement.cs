namespace OnBarcode.Barcode.Inner.spec.datamatrix
{
	/// <summary>
	/// ECC 200 module placement.
	/// </summary>
	public class DataMatrixPlacement
	{
		public static int[][] GetBytePosMatrix(int rows, int columns, int codewords)
		{
			return null;
		}
	}
}
