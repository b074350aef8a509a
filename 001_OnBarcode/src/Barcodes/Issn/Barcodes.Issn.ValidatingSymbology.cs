namespace Barcodes.Issn
{
    using System;

    /// <summary>
    /// Symbology accepting twelve digits starting with 978 or 979, a separator and a two digit add-on.
    /// </summary>
    internal class ValidatingSymbology : CheckedSymbologyBase
    {
        public ValidatingSymbology()
        {
            jm = 46;
            jy = true;
        }

        public sealed override int[] validate(int[] srcValSeq)
        {
            srcValSeq = global::Elements.BarcodeInput.filterFunctionCharacter(srcValSeq, 2752513);
            int[] result = null;
            if (srcValSeq.Length == mainDigitCount + 1 + addOnDigitCount && srcValSeq[mainDigitCount] == 2752513)
            {
                if (srcValSeq[0] != 57 || srcValSeq[1] != 55 || (srcValSeq[2] != 56 && srcValSeq[2] != 57))
                {
                    return null;
                }
                result = new int[mainDigitCount + 1 + addOnDigitCount];
                Array.Copy(srcValSeq, 0, result, 0, result.Length);
            }
            return result;
        }

        public Rendering.BarElement[] translate(int[] codewordSeq, int index)
        {
            return lh(F.CodewordTextConverter.convertToString(codewordSeq));
        }

        private static int mainDigitCount = 12;
        private static int addOnDigitCount = 2;
    }
}
