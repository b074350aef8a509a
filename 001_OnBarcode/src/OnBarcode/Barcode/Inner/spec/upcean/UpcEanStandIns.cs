using OnBarcode.Barcode.Inner.core;

// Stand-ins for the UPC/EAN classes that BasicSpec names, until the family lands.
namespace OnBarcode.Barcode.Inner.spec.upcean.a
{
	internal class Barcode13 : Macrobject
	{
		public new AbstractBar[] translate(int[] codewordSeq, int index)
		{
			return null;
		}

		public new PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum, int index)
		{
			return null;
		}
	}

	internal class Barcode13_2 : Macrobject
	{
		public new AbstractBar[] translate(int[] codewordSeq, int index)
		{
			return null;
		}

		public new PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum, int index)
		{
			return null;
		}
	}

}

namespace OnBarcode.Barcode.Inner.spec.upcean.a.k
{
	internal class Barcode2 : Macrobject
	{
		public new AbstractBar[] translate(int[] codewordSeq, int index)
		{
			return null;
		}

		public new PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum, int index)
		{
			return null;
		}
	}

	internal class Barcode2_2 : Macrobject
	{
		public new AbstractBar[] translate(int[] codewordSeq, int index)
		{
			return null;
		}

		public new PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum, int index)
		{
			return null;
		}
	}

}

namespace OnBarcode.Barcode.Inner.spec.upcean.b
{
	internal class Barcode2_5 : Macrobject
	{
		public new AbstractBar[] translate(int[] codewordSeq, int index)
		{
			return null;
		}

		public new PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum, int index)
		{
			return null;
		}
	}

	internal class Barcode5 : Macrobject
	{
		public new AbstractBar[] translate(int[] codewordSeq, int index)
		{
			return null;
		}

		public new PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum, int index)
		{
			return null;
		}
	}

}

namespace OnBarcode.Barcode.Inner.spec.upcean.l
{
	internal class Barcode5_2 : Macrobject
	{
		public new AbstractBar[] translate(int[] codewordSeq, int index)
		{
			return null;
		}

		public new PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum, int index)
		{
			return null;
		}
	}

	internal class BarcodeUPCA : Macrobject
	{
		public new AbstractBar[] translate(int[] codewordSeq, int index)
		{
			return null;
		}

		public new PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum, int index)
		{
			return null;
		}
	}

}

namespace OnBarcode.Barcode.Inner.spec.upcean.m
{
	internal class BarcodeUPCA_2 : Macrobject
	{
		public new AbstractBar[] translate(int[] codewordSeq, int index)
		{
			return null;
		}

		public new PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum, int index)
		{
			return null;
		}
	}

	internal class BarcodeUPCA_5 : Macrobject
	{
		public new AbstractBar[] translate(int[] codewordSeq, int index)
		{
			return null;
		}

		public new PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum, int index)
		{
			return null;
		}
	}

}

namespace OnBarcode.Barcode.Inner.spec.upcean.n
{
	internal class BarcodeUPCE : Macrobject
	{
		public new AbstractBar[] translate(int[] codewordSeq, int index)
		{
			return null;
		}

		public new PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum, int index)
		{
			return null;
		}
	}

	internal class BarcodeUPCE_2 : Macrobject
	{
		public new AbstractBar[] translate(int[] codewordSeq, int index)
		{
			return null;
		}

		public new PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum, int index)
		{
			return null;
		}
	}

}
