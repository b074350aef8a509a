using OnBarcode.Barcode.Inner.core;
using OnBarcode.Barcode.Inner.message;
using OnBarcode.Barcode.Inner.spec.util;

namespace OnBarcode.Barcode.Inner.spec.code39
{
	/// <summary>
	/// Code 39: 43 characters of nine elements, three of them wide, between the start and stop
	/// character "*", with an inter-character gap. The optional check character is the sum of
	/// the character values modulo 43.
	/// </summary>
	public class SpecCode39 : BasicSpec
	{
		/// <summary>
		/// The characters in the order of their values.
		/// </summary>
		protected const string ALPHABET = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";
		/// <summary>
		/// Wide (1) and narrow (0) elements of each character, the first element in the highest
		/// of nine bits.
		/// </summary>
		private static readonly int[] PATTERNS = {
			0x034, 0x121, 0x061, 0x160, 0x031, 0x130, 0x070, 0x025, 0x124, 0x064,
			0x109, 0x049, 0x148, 0x019, 0x118, 0x058, 0x00D, 0x10C, 0x04C, 0x01C,
			0x103, 0x043, 0x142, 0x013, 0x112, 0x052, 0x007, 0x106, 0x046, 0x016,
			0x181, 0x0C1, 0x1C0, 0x091, 0x190, 0x0D0, 0x085, 0x184, 0x0C4, 0x0A8,
			0x0A2, 0x08A, 0x02A
		};
		private const int START_STOP = 0x094;

		/// <summary>
		/// Create the specification of Code 39.
		/// </summary>
		public SpecCode39()
		{
			type = IBarcode.CODE39;
			typeContinuous = false;
			featureChecksum = BasicSpec.FEATURE_OPTIONAL;
			featureQuietZone = BasicSpec.FEATURE_OPTIONAL;
			featureBearerBar = BasicSpec.FEATURE_OPTIONAL;
			featureHRI = BasicSpec.FEATURE_OPTIONAL;
			quietZoneType = IBarcode.QUIETZONE_LEFTRIGHT;
		}

		/// <summary>
		/// Accept the 43 characters.
		/// </summary>
		protected override bool validate(int aCharVal)
		{
			return aCharVal < 128 && ALPHABET.IndexOf((char) aCharVal) >= 0;
		}

		/// <summary>
		/// Drop the function values from the message.
		/// </summary>
		public override int[] validate(int[] srcValSeq)
		{
			return UserInput.filterFunctionCharacter(srcValSeq);
		}

		/// <summary>
		/// The characters' values.
		/// </summary>
		public override int[] convertCodeword(UserInput userInput)
		{
			return encode(userInput.getValidMsgValSeq(true));
		}

		/// <summary>
		/// Values of the Code 39 characters that encode a message.
		/// </summary>
		protected virtual int[] encode(int[] values)
		{
			int[] codewords = new int[values.Length];
			for (int i = 0; i < values.Length; i++)
			{
				codewords[i] = ALPHABET.IndexOf((char) values[i]);
			}
			return codewords;
		}

		/// <summary>
		/// Append the modulo 43 check character.
		/// </summary>
		public override int[] appendCheckSum(int[] codewordSeq)
		{
			int sum = 0;
			foreach (int value in codewordSeq)
			{
				sum += value;
			}
			return ConvertUtil.appendChecksum(codewordSeq, sum % 43);
		}

		/// <summary>
		/// Start, the characters and stop, a gap after each character but the last.
		/// </summary>
		public override AbstractBar[] translate(int[] codewordSeq)
		{
			AbstractBar[] bars = new AbstractBar[(codewordSeq.Length + 2) * 9];
			for (int i = 0; i < codewordSeq.Length + 2; i++)
			{
				int pattern = (i == 0 || i == codewordSeq.Length + 1) ? START_STOP : PATTERNS[codewordSeq[i - 1]];
				for (int k = 0; k < 9; k++)
				{
					AbstractBar bar = new AbstractBar();
					bar.setType(k % 2 == 0 ? AbstractBar.TYPE_BAR : AbstractBar.TYPE_SPACE);
					bar.setModuleWidth(((pattern >> (8 - k)) & 1) == 1 ? 2 : 1);
					bar.setInterval(k == 8 && i <= codewordSeq.Length);
					bars[i * 9 + k] = bar;
				}
			}
			return bars;
		}

		/// <summary>
		/// The message, the check character as ShowCheckSumChar says, between "*" as
		/// ShowStartStopInText says.
		/// </summary>
		public override PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			string text = ConvertUtil.convertToString(msgSeqVal);
			if (hasChecksum && showCheckSumChar)
			{
				int[] codewords = appendCheckSum(encode(msgSeqVal));
				text += ALPHABET[codewords[codewords.Length - 1]];
			}
			if (showStartStopInText)
			{
				text = "*" + text + "*";
			}
			PaintableText[] hri = new PaintableText[1];
			hri[0] = new PaintableText();
			hri[0].textStr = text;
			hri[0].distanceY = textMarginInPixel;
			return hri;
		}
	}
}
