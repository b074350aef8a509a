/*
 * Checks that input has the exact main-plus-add-on shape this type expects and turns accepted
 * codewords into bars. validate first passes the input through UserInput.filterFunctionCharacter,
 * handing it the add-on separator constant. It then checks the length against the two static digit
 * counts, the separator's position and the first three values. translate converts the codewords to
 * a string and hands it to the base class's translateSupplementary2.
 */
using OnBarcode.Barcode.Inner;
using OnBarcode.Barcode.Inner.core;
using OnBarcode.Barcode.Inner.message;
using OnBarcode.Barcode.Inner.spec;
using OnBarcode.Barcode.Inner.spec.util;
using OnBarcode.Barcode.Inner.spec.upcean;
namespace Barcodes.Issn
{
    using System;

    /// <summary>
    /// Symbology accepting twelve digits starting with 978 or 979, a separator and a two digit add-on.
    /// </summary>
    internal class ValidatingSymbology : Barcode13_2
    {
        /// <summary>
        /// Besides choosing IBarcode.ISBN_2, the constructor sets typeWithAddOn so this instance is
        /// treated as carrying an add-on.
        /// </summary>
        public ValidatingSymbology()
        {
            type = IBarcode.ISBN_2;
            typeWithAddOn = true;
        }

        public sealed override int[] validate(int[] srcValSeq)
        {
            srcValSeq = UserInput.filterFunctionCharacter(srcValSeq, UserInput.ENCODE_SUPPLEMENTARY_MSG_2);
            int[] result = null;
            // Only exactly 12 + 1 + 2 = 15 values pass, with the separator at index 12, right
            // after the main digits. Any other length or separator position leaves result null, so
            // null means rejection.
            if (srcValSeq.Length == mainDigitCount + 1 + addOnDigitCount && srcValSeq[mainDigitCount] == UserInput.ENCODE_SUPPLEMENTARY_MSG_2)
            {
                // The values are character codes, compared with char literals. For example 9,7,8
                // or 9,7,9 at indexes 0 to 2 pass, while 9,7,7 returns null at once.
                if (srcValSeq[0] != '9' || srcValSeq[1] != '7' || (srcValSeq[2] != '8' && srcValSeq[2] != '9'))
                {
                    return null;
                }
                // All 15 values, separator included, are copied into a new array, so the result
                // does not share storage with the filtered input.
                result = new int[mainDigitCount + 1 + addOnDigitCount];
                Array.Copy(srcValSeq, 0, result, 0, result.Length);
            }
            return result;
        }

        public AbstractBar[] translate(int[] codewordSeq, int index)
        {
            return translateSupplementary2(ConvertUtil.convertToString(codewordSeq));
        }

        /// <summary>
        /// These are static and shared by every instance. validate derives both the required length
        /// of 15 and the separator index of 12 from them.
        /// </summary>
        private static int mainDigitCount = 12;
        private static int addOnDigitCount = 2;
    }
}
