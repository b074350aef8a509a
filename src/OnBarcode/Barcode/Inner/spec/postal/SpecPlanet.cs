namespace OnBarcode.Barcode.Inner.spec.postal
{
	/// <summary>
	/// PLANET: 11 or 13 digits and the POSTNET check digit, each digit the POSTNET bars with full
	/// and half bars swapped (three full, two half).
	/// </summary>
	public class SpecPlanet : SpecPostnet
	{
		public SpecPlanet()
		{
			type = IBarcode.PLANET;
			fullBar = '0';
			dataLengths = new int[] { 11, 13 };
		}
	}
}
