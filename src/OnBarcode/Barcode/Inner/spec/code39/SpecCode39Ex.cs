using System.Collections.Generic;

namespace OnBarcode.Barcode.Inner.spec.code39
{
	/// <summary>
	/// Code 39 extended (full ASCII): each ASCII character as one Code 39 character or as "$",
	/// "%", "/" or "+" followed by a letter.
	/// </summary>
	public class SpecCode39Ex : SpecCode39
	{
		/// <summary>
		/// The Code 39 pair of each ASCII value 0 to 127; one character where it stands for itself.
		/// </summary>
		private static readonly string[] FULL_ASCII = {
			"%U", "$A", "$B", "$C", "$D", "$E", "$F", "$G", "$H", "$I", "$J", "$K", "$L", "$M", "$N", "$O",
			"$P", "$Q", "$R", "$S", "$T", "$U", "$V", "$W", "$X", "$Y", "$Z", "%A", "%B", "%C", "%D", "%E",
			" ", "/A", "/B", "/C", "/D", "/E", "/F", "/G", "/H", "/I", "/J", "/K", "/L", "-", ".", "/O",
			"0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "/Z", "%F", "%G", "%H", "%I", "%J",
			"%V", "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O",
			"P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z", "%K", "%L", "%M", "%N", "%O",
			"%W", "+A", "+B", "+C", "+D", "+E", "+F", "+G", "+H", "+I", "+J", "+K", "+L", "+M", "+N", "+O",
			"+P", "+Q", "+R", "+S", "+T", "+U", "+V", "+W", "+X", "+Y", "+Z", "%P", "%Q", "%R", "%S", "%T"
		};

		/// <summary>
		/// Create the specification of Code 39 extended.
		/// </summary>
		public SpecCode39Ex()
		{
			type = IBarcode.CODE39EX;
		}

		/// <summary>
		/// Accept the ASCII characters 0 to 127.
		/// </summary>
		protected override bool validate(int aCharVal)
		{
			return aCharVal >= 0 && aCharVal < 128;
		}

		/// <summary>
		/// Values of the Code 39 characters of each ASCII character's pair.
		/// </summary>
		protected override int[] encode(int[] values)
		{
			List<int> codewords = new List<int>();
			foreach (int value in values)
			{
				foreach (char c in FULL_ASCII[value])
				{
					codewords.Add(ALPHABET.IndexOf(c));
				}
			}
			return codewords.ToArray();
		}
	}
}
