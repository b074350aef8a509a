namespace Checksum
{
    /// <summary>
    /// Symbology that appends its checksum twice.
    /// </summary>
    internal class ChecksumSymbology : ChecksumSymbologyBase
    {
        public ChecksumSymbology()
        {
            jm = 34;
            kc = aa.BarcodeSymbology.jl;
        }

        public sealed override int[] appendCheckSum(int[] codewordSeq)
        {
            int[] withFirstChecksum = mb(codewordSeq);
            return mb(withFirstChecksum);
        }

        public override Rendering.HumanReadableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
        {
            if (jz)
            {
                msgSeqVal = appendCheckSum(msgSeqVal);
            }
            Rendering.HumanReadableText[] texts = new Rendering.HumanReadableText[1];
            texts[0] = new Rendering.HumanReadableText();
            texts[0].textStr = F.CodewordTextConverter.convertToString(msgSeqVal);
            texts[0].distanceY = ka;
            return texts;
        }
    }
}
