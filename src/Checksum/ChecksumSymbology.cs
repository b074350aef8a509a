/*
 * Defines a checksum-required symbology whose check step runs appendMod10 twice, the second time
 * over the output of the first. That way the second check also covers whatever the first one
 * appended. convertToHRI reuses the same two-pass step to build its single line of readable text
 * when showCheckSumChar is set.
 */
using OnBarcode.Barcode.Inner;
using OnBarcode.Barcode.Inner.core;
using OnBarcode.Barcode.Inner.message;
using OnBarcode.Barcode.Inner.spec;
using OnBarcode.Barcode.Inner.spec.msi;
using OnBarcode.Barcode.Inner.spec.util;
namespace Checksum
{
    /// <summary>
    /// Symbology that appends its checksum twice.
    /// </summary>
    internal class ChecksumSymbology : ChecksumSymbologyBase
    {
        public ChecksumSymbology()
        {
            type = IBarcode.MSI1010;
            featureChecksum = BasicSpec.FEATURE_REQUIRED;
        }

        public sealed override int[] appendCheckSum(int[] codewordSeq)
        {
            int[] withFirstChecksum = appendMod10(codewordSeq);
            // The second call receives the original values plus the first call's addition, not the
            // original input.
            return appendMod10(withFirstChecksum);
        }

        public override PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
        {
            if (showCheckSumChar)
            {
                msgSeqVal = appendCheckSum(msgSeqVal);
            }
            // The human-readable result is always one text item, with distanceY set to
            // textMarginInPixel.
            PaintableText[] texts = new PaintableText[1];
            texts[0] = new PaintableText();
            texts[0].textStr = ConvertUtil.convertToString(msgSeqVal);
            texts[0].distanceY = textMarginInPixel;
            return texts;
        }
    }
}
