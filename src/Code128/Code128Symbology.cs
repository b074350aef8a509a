/*
 * Restricts input values to 0 to 95 and builds a code set A codeword list that starts with the
 * start value 103. Each message value is mapped by a fixed shift.
 */
using OnBarcode.Barcode.Inner;
using OnBarcode.Barcode.Inner.core;
using OnBarcode.Barcode.Inner.message;
using OnBarcode.Barcode.Inner.spec;
using OnBarcode.Barcode.Inner.spec.util;
namespace Code128
{
    /// <summary>
    /// Code 128 symbology encoding characters 0 to 95 with code set A.
    /// </summary>
    internal class Code128Symbology : Code128SymbologyBase
    {
        public Code128Symbology()
        {
            type = IBarcode.CODE128A;
        }

        protected override bool validate(int aCharVal)
        {
            return aCharVal >= 0 && aCharVal <= 95;
        }

        public sealed override int[] validate(int[] srcValSeq)
        {
            // Sequence validation only delegates to UserInput.filterFunctionCharacter. The
            // per-value range check is the single-value overload above.
            return UserInput.filterFunctionCharacter(srcValSeq);
        }

        public sealed override int[] convertCodeword(UserInput userInput)
        {
            int[] messageValues = userInput.getValidMsgValSeq(true);
            int[] codewords = new int[messageValues.Length + 1];
            // Because 103 occupies index 0, the codeword array is one longer than the message.
            codewords[0] = 103;
            for (int i = 0; i < messageValues.Length; i++)
            {
                int value = messageValues[i];
                // Values below 32 move up by 64 and the rest move down by 32. For example 'A' (65)
                // becomes 33, space (32) becomes 0, and a value of 10 becomes 74.
                codewords[i + 1] = value < 32 ? value + 64 : value - 32;
            }
            return codewords;
        }
    }
}
