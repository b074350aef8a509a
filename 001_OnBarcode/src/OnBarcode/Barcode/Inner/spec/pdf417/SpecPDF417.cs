using OnBarcode.Barcode.Inner.core;
using OnBarcode.Barcode.Inner.message;

namespace OnBarcode.Barcode.Inner.spec.pdf417
{
	/// <summary>
	/// Specification of this symbology: its encodation lands with the symbology's own work.
	/// </summary>
	public class SpecPDF417 : BasicSpec
	{
		public int dataMode;
		public int ecl;
		public int rowCount;
		public int columnCount;
		public bool truncated;

		public SpecPDF417()
		{
			type = 101;
		}
		protected override bool validate(int aCharVal)
		{
			return true;
		}

		public override int[] validate(int[] srcValSeq)
		{
			return srcValSeq;
		}

		public override int[] convertCodeword(UserInput userInput)
		{
			return null;
		}

		public override int[] appendCheckSum(int[] codewordSeq)
		{
			return null;
		}

		public override AbstractBar[] translate(int[] codewordSeq)
		{
			return null;
		}

		public override PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			return null;
		}
	}
}
