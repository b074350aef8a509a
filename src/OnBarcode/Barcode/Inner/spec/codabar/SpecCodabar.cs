using OnBarcode.Barcode.Inner.core;
using OnBarcode.Barcode.Inner.message;
using OnBarcode.Barcode.Inner.spec.util;

namespace OnBarcode.Barcode.Inner.spec.codabar
{
	/// <summary>
	/// Codabar: digits and "-$:/.+" between a start and a stop character A to D, each character
	/// four bars and three spaces, narrow or wide, with an inter-character gap. The optional
	/// check character makes the sum of all character values a multiple of 16.
	/// </summary>
	public class SpecCodabar : BasicSpec
	{
		private const string ALPHABET = "0123456789-$:/.+ABCD";
		/// <summary>
		/// Wide (1) and narrow (0) elements of each character, the first element in the highest
		/// of seven bits.
		/// </summary>
		private static readonly int[] PATTERNS = {
			0x003, 0x006, 0x009, 0x060, 0x012, 0x042, 0x021, 0x024, 0x030, 0x048,
			0x00C, 0x018, 0x045, 0x051, 0x054, 0x015, 0x01A, 0x029, 0x00B, 0x00E
		};
		char startChar = 'A';
		char stopChar = 'A';

		/// <summary>
		/// Create the specification of Codabar.
		/// </summary>
		public SpecCodabar()
		{
			type = IBarcode.CODABAR;
			typeContinuous = false;
			featureChecksum = BasicSpec.FEATURE_OPTIONAL;
			featureQuietZone = BasicSpec.FEATURE_OPTIONAL;
			featureBearerBar = BasicSpec.FEATURE_OPTIONAL;
			featureHRI = BasicSpec.FEATURE_OPTIONAL;
			quietZoneType = IBarcode.QUIETZONE_LEFTRIGHT;
		}

		/// <summary>
		/// Set the start character, 'A' to 'D'.
		/// </summary>
		public void setStartChar(char startChar)
		{
			this.startChar = startChar;
		}

		/// <summary>
		/// Set the stop character, 'A' to 'D'.
		/// </summary>
		public void setStopChar(char stopChar)
		{
			this.stopChar = stopChar;
		}

		/// <summary>
		/// Accept the digits and "-$:/.+".
		/// </summary>
		protected override bool validate(int aCharVal)
		{
			int value = ALPHABET.IndexOf((char) aCharVal);
			return aCharVal < 128 && value >= 0 && value < 16;
		}

		/// <summary>
		/// Drop the function values from the message.
		/// </summary>
		public override int[] validate(int[] srcValSeq)
		{
			return UserInput.filterFunctionCharacter(srcValSeq);
		}

		/// <summary>
		/// The start character's value, the characters' values and the stop character's value.
		/// </summary>
		public override int[] convertCodeword(UserInput userInput)
		{
			return toCodewords(userInput.getValidMsgValSeq(true));
		}

		private int[] toCodewords(int[] values)
		{
			int[] codewords = new int[values.Length + 2];
			codewords[0] = ALPHABET.IndexOf(startChar);
			for (int i = 0; i < values.Length; i++)
			{
				codewords[i + 1] = ALPHABET.IndexOf((char) values[i]);
			}
			codewords[values.Length + 1] = ALPHABET.IndexOf(stopChar);
			return codewords;
		}

		/// <summary>
		/// Put the check character before the stop character.
		/// </summary>
		public override int[] appendCheckSum(int[] codewordSeq)
		{
			int sum = 0;
			foreach (int value in codewordSeq)
			{
				sum += value;
			}
			int[] ret = ConvertUtil.appendChecksum(codewordSeq, codewordSeq[codewordSeq.Length - 1]);
			ret[codewordSeq.Length - 1] = (16 - sum % 16) % 16;
			return ret;
		}

		/// <summary>
		/// The characters, a gap after each but the last; null for a start or stop character
		/// other than A to D.
		/// </summary>
		public override AbstractBar[] translate(int[] codewordSeq)
		{
			if (codewordSeq[0] < 16 || codewordSeq[codewordSeq.Length - 1] < 16)
			{
				return null;
			}
			AbstractBar[] bars = new AbstractBar[codewordSeq.Length * 7];
			for (int i = 0; i < codewordSeq.Length; i++)
			{
				for (int k = 0; k < 7; k++)
				{
					AbstractBar bar = new AbstractBar();
					bar.setType(k % 2 == 0 ? AbstractBar.TYPE_BAR : AbstractBar.TYPE_SPACE);
					bar.setModuleWidth(((PATTERNS[codewordSeq[i]] >> (6 - k)) & 1) == 1 ? 2 : 1);
					bar.setInterval(k == 6 && i < codewordSeq.Length - 1);
					bars[i * 7 + k] = bar;
				}
			}
			return bars;
		}

		/// <summary>
		/// The message, the check character as ShowCheckSumChar says, between the start and stop
		/// characters as ShowStartStopInText says.
		/// </summary>
		public override PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			string text = ConvertUtil.convertToString(msgSeqVal);
			if (hasChecksum && showCheckSumChar)
			{
				int[] codewords = appendCheckSum(toCodewords(msgSeqVal));
				text += ALPHABET[codewords[codewords.Length - 2]];
			}
			if (showStartStopInText)
			{
				text = startChar + text + stopChar;
			}
			PaintableText[] hri = new PaintableText[1];
			hri[0] = new PaintableText();
			hri[0].textStr = text;
			hri[0].distanceY = textMarginInPixel;
			return hri;
		}
	}
}
