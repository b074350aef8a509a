/*
 * Prepares ISSN values for a thirteen-character symbol message and lays out its human-readable
 * text. validate turns nine filtered input values into twelve by adding a 977 prefix. convertToHRI
 * then gets the checked message from appendCheckSum and places digit groups under the bars. It can
 * also add a top caption whose last character comes from getCheckSumAddOnCode.
 */
using OnBarcode.Barcode.Inner;
using OnBarcode.Barcode.Inner.core;
using OnBarcode.Barcode.Inner.message;
using OnBarcode.Barcode.Inner.spec;
using OnBarcode.Barcode.Inner.spec.util;
using OnBarcode.Barcode.Inner.spec.upcean;
using System;
namespace Barcodes.Issn
{
	
    internal class IssnBarcode : Barcode13
    {
        /// <summary>
        /// When true, convertToHRI adds a fourth text item, the ISSN caption above the symbol.
        /// </summary>
        public bool showTopText;
		
        public IssnBarcode()
        {
            this.type = IBarcode.ISSN;
            this.showTopText = true;
        }

        /// <summary>
        /// Returns null unless exactly nine values remain after filtering.
        /// </summary>
        public override int[] validate(int[] srcValSeq)
        {
			srcValSeq = UserInput.filterFunctionCharacter(srcValSeq);
			int[] retCode = null;
			if (srcValSeq.Length == excepDataLen)
			{
				retCode = new int[excepDataLen + 3];
				retCode[0] = '9';
				retCode[1] = '7';
				retCode[2] = '7';
				Array.Copy(srcValSeq, 0, retCode, 3, excepDataLen);
			}
			return retCode;
        }
		
        public override PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
        {
			var fullMsg = appendCheckSum(msgSeqVal);
			var fullMsgStr = ConvertUtil.convertToString(fullMsg);
			PaintableText[] barcodeTexts;

			if (this.showTopText)
			{
				barcodeTexts = new PaintableText[4];
			}
			else
			{
				barcodeTexts = new PaintableText[3];
			}

			// the text for the first six digits
			barcodeTexts[0] = new PaintableText();
			// fullMsgStr must hold at least 13 characters. Characters 1–6 span the six symbol
			// characters that follow the left guard.
			barcodeTexts[0].textStr = fullMsgStr.Substring(1, 6);
			barcodeTexts[0].startBarId = NORMAL_GUARD.Length;
			barcodeTexts[0].stopBarId = barcodeTexts[0].startBarId + 6 * BAR_PER_CHAR;
			barcodeTexts[0].distanceX = 0;
			barcodeTexts[0].distanceY = textMarginInPixel;

			// the text for the second six digits
			barcodeTexts[1] = new PaintableText();
			barcodeTexts[1].textStr = fullMsgStr.Substring(7, 6);
			// The right group starts after the left guard, six characters of bars and the centre
			// guard.
			barcodeTexts[1].startBarId = NORMAL_GUARD.Length + 6 * BAR_PER_CHAR + CENTRE_GUARD.Length;
			barcodeTexts[1].stopBarId = barcodeTexts[1].startBarId + 6 * BAR_PER_CHAR;
			barcodeTexts[1].distanceX = 0;
			barcodeTexts[1].distanceY = textMarginInPixel;

			// the text for the last (leading) digit
			barcodeTexts[2] = new PaintableText();
			// The leading digit sits at the bottom left, beside the left guard and outside the
			// bar-character spans.
			barcodeTexts[2].textStr = fullMsgStr.Substring(0, 1);
			barcodeTexts[2].startBarId = 0;
			barcodeTexts[2].stopBarId = NORMAL_GUARD.Length;
			barcodeTexts[2].position = PaintableText.TEXT_POSITION_BOTTOMLEFT;
			barcodeTexts[2].distanceX = 2;
			barcodeTexts[2].distanceY = this.textMarginInPixel;

			// the text for the ISSN number
			if (this.showTopText)
			{
				barcodeTexts[3] = new PaintableText();
				var temp = "ISSN ";
				// Characters 3–9 are the seven ISSN digits after the 977 prefix. They are written
				// as four digits, a hyphen and three digits, followed by the computed check
				// character.
				temp = temp + fullMsgStr.Substring(3, 4) + '-';
				temp += fullMsgStr.Substring(7, 3);
				temp += getCheckSumAddOnCode(msgSeqVal);
				barcodeTexts[3].textStr = temp;
				barcodeTexts[3].position = PaintableText.TEXT_POSITION_TOPCENTER;
				barcodeTexts[3].distanceX = 0;
				barcodeTexts[3].distanceY = 0;
				barcodeTexts[3].textType = 1;
			}
			return barcodeTexts;
        }
		
        private char getCheckSumAddOnCode(int[] msgVal)
        {
            // Applies weights 8 down to 2 over msgVal[3..9]. For example, the digits 1234567 sum
            // to 112; 112 mod 11 = 2 and 11 − 2 = 9, giving '9'. A result of 10 is shown as 'X'.
            int sum = 0;
            int weight = 8;
            for (var index = 3; index < 10; index++)
            {
                sum += weight * (msgVal[index] - '0');
                weight--;
            }
            sum = (11 - sum % 11) % 11;
            if (sum == 10)
            {
                return 'X';
            }
            return (char)((sum) + '0');
        }

        private static int excepDataLen = 9;
    }
}
