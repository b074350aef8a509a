/*
 * Records which optional input features apply: tilde handling, FNC1 and a supplement length. A new
 * instance has all of them off and the length at zero.
 */
namespace OnBarcode.Barcode.Inner.message
{
	public class FeatureSupport
	{
		private bool tilde;

		private bool fnc1;

		private int supplementaryLen;

		public FeatureSupport() {
			tilde = false;
			fnc1 = false;
			supplementaryLen = 0;
		}

		public bool IsTilde()
		{
			return tilde;
		}

		public void setTilde(bool tilde)
		{
			this.tilde = tilde;
		}

		public bool IsFNC1()
		{
			return fnc1;
		}

		public void setFNC1(bool FNC1)
		{
			fnc1 = FNC1;
		}

		/// <summary>
		/// True only for a positive length, so zero or any negative value means no supplement.
		/// </summary>
		public bool isSupplementary()
		{
			return supplementaryLen > 0;
		}

		public int getSupplementaryLen()
		{
			return supplementaryLen;
		}

		public void setSupplementaryLen(int supplementaryLen)
		{
			this.supplementaryLen = supplementaryLen;
		}
	}
}
