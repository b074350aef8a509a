using OnBarcode.Barcode.Inner.message;

namespace OnBarcode.Barcode.Inner.spec.datamatrix
{
	/// <summary>
	/// Data Matrix encodation of a message into data codewords.
	/// </summary>
	public class DataMatrixEncoder
	{
		public int sysMode;

		public void processMessage(UserInput userInput)
		{
		}

		public int getLength()
		{
			return 0;
		}

		public int[] getValues()
		{
			return new int[0];
		}
	}
}
