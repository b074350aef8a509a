namespace OnBarcode.Barcode.Inner.spec.code25
{
	/// <summary>
	/// Deutsche Post Leitcode: as Identcode with 13 digits, shown as "nnnnn.nnn.nnn.nn c".
	/// </summary>
	public class SpecLeitcode : SpecIdentcode
	{
		/// <summary>
		/// Create the specification of Leitcode.
		/// </summary>
		public SpecLeitcode()
		{
			type = IBarcode.LEITCODE;
			length = 13;
		}

		/// <summary>
		/// Group the digits: "nnnnn.nnn.nnn.nn c".
		/// </summary>
		protected override string group(string digits)
		{
			return (digits.Substring(0, 5) + "." + digits.Substring(5, 3) + "." + digits.Substring(8, 3) + "."
				+ digits.Substring(11, 2) + " " + digits.Substring(13)).TrimEnd();
		}
	}
}
