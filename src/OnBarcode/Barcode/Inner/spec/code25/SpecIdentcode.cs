using OnBarcode.Barcode.Inner.core;

namespace OnBarcode.Barcode.Inner.spec.code25
{
	/// <summary>
	/// Deutsche Post Identcode: Interleaved 2 of 5 of 11 digits and a check digit with the
	/// weights 4 and 9, shown as "nn.nnn nnn.nnn c".
	/// </summary>
	public class SpecIdentcode : SpecInterleaved25
	{
		/// <summary>
		/// Number of data digits.
		/// </summary>
		protected int length;

		/// <summary>
		/// Create the specification of Identcode.
		/// </summary>
		public SpecIdentcode()
		{
			type = IBarcode.IDENTCODE;
			featureChecksum = BasicSpec.FEATURE_REQUIRED;
			length = 11;
		}

		/// <summary>
		/// Keep the digits when they have the code's length; any other length gives an empty
		/// message.
		/// </summary>
		public override int[] validate(int[] srcValSeq)
		{
			int[] digits = base.validate(srcValSeq);
			return digits.Length == length ? digits : new int[0];
		}

		/// <summary>
		/// Modulo 10 check digit, weights 4 and 9 from the leftmost digit.
		/// </summary>
		protected override int checkDigit(int[] digits)
		{
			int sum = 0;
			for (int i = 0; i < digits.Length; i++)
			{
				sum += digits[i] * (i % 2 == 0 ? 4 : 9);
			}
			return (10 - sum % 10) % 10;
		}

		/// <summary>
		/// The digits grouped as Deutsche Post prints them.
		/// </summary>
		public override PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			PaintableText[] hri = base.convertToHRI(msgSeqVal, hasChecksum);
			hri[0].textStr = group(hri[0].textStr);
			return hri;
		}

		/// <summary>
		/// Group the digits: "nn.nnn nnn.nnn c".
		/// </summary>
		protected virtual string group(string digits)
		{
			return (digits.Substring(0, 2) + "." + digits.Substring(2, 3) + " " + digits.Substring(5, 3) + "."
				+ digits.Substring(8, 3) + " " + digits.Substring(11)).TrimEnd();
		}
	}
}
