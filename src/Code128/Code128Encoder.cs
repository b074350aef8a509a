using OnBarcode.Barcode.Inner;
using OnBarcode.Barcode.Inner.core;
using OnBarcode.Barcode.Inner.message;
using OnBarcode.Barcode.Inner.spec;
using OnBarcode.Barcode.Inner.spec.util;
using System;

namespace Code128
{
	/// <summary>
	/// This class encapsulates EAN128 functionalities.
	/// </summary>
	internal class Code128Encoder : Code128SymbologyBase
    {
        /// <summary>
        /// Marker values far above any codeword, kept in the sequence to flag an application
        /// identifier and never drawn. The offset from AI_BASE or AI_COMPRESSED_BASE sets how many
        /// AI digits follow: offsets 0 to 5 mean 2 to 7 digits.
        /// </summary>
        private const int AI_BASE = UserInput.ENCODE_CODE128_FUNCTION_VALUE_BASE + 2;
        private const int AI_BASE_LAST = UserInput.ENCODE_CODE128_FUNCTION_VALUE_BASE + 7;
        private const int AI_COMPRESSED_BASE = UserInput.ENCODE_CODE128_FUNCTION_VALUE_BASE + 18;
        private const int AI_COMPRESSED_BASE_LAST = UserInput.ENCODE_CODE128_FUNCTION_VALUE_BASE + 23;
        /// <summary>
        /// FNC1 as it is carried in the sequence; appendCheckSum weights it as 102 instead of this
        /// value.
        /// </summary>
        private const int FNC1_VALUE = UserInput.ENCODE_FNC1_VALUE;

		/// <summary>
		/// Constructs a new instance of EAN128.
		/// </summary>
		public Code128Encoder()
		{			
			type = IBarcode.EAN128;
            featureChecksum = BasicSpec.FEATURE_REQUIRED;
        }
		
		/// <summary>
		/// Validates the input source data against EAN128 specification.
		/// </summary>		
		/// <returns>Return the input data with function characters but FNC1 filtered out, and each
		/// application identifier written in parentheses turned into its marker and digits.</returns>
		public override int[] validate(int[] srcValSeq)
		{
			int[] codeString = UserInput.filterFunctionCharacter(srcValSeq, FNC1_VALUE);

			return markApplicationIdentifiers(codeString);
		}

		/// <summary>
		/// Replaces each "(" with 2 to 7 digits and ")" by the marker of that many AI digits
		/// followed by the digits; any other parenthesis stays data.
		/// </summary>
		private static int[] markApplicationIdentifiers(int[] val)
		{
			int[] tmp = new int[val.Length];
			int len = 0;
			for (int i = 0; i < val.Length; i++)
			{
				int digits = 0;
				while (val[i] == '(' && i + digits + 1 < val.Length && val[i + digits + 1] >= '0' && val[i + digits + 1] <= '9')
				{
					digits++;
				}
				if (digits >= 2 && digits <= 7 && i + digits + 1 < val.Length && val[i + digits + 1] == ')')
				{
					tmp[len++] = AI_BASE + digits - 2;
					Array.Copy(val, i + 1, tmp, len, digits);
					len += digits;
					i += digits + 1;
				}
				else
				{
					tmp[len++] = val[i];
				}
			}
			int[] ret = new int[len];
			Array.Copy(tmp, 0, ret, 0, len);
			return ret;
		}

		/// <summary>
		/// Converts EAN128 user input into its codeword value according to its specification.
		/// </summary>
		/// <returns>Return codeword value of the input data.</returns>
		public override int[] convertCodeword(UserInput userInput)
		{						
			int[] val = validate(userInput.getMsgValSeqWithFNC1());
			// Sized for the case with no markers, then trimmed to len below.
			int[] tmpIntArr = new int[val.Length];
			int len = 0;

			//filter out application identifier markers
            for (int i = 0; i < val.Length; i++)
            {
                if ((val[i] < AI_BASE || val[i] > AI_BASE_LAST)
                    && (val[i] < AI_COMPRESSED_BASE || val[i] > AI_COMPRESSED_BASE_LAST))
                {
                    if (val[i] == FNC1_VALUE)
                    {
                        tmpIntArr[len++] = FNC1_VALUE;
                    }
                    else
                    {
                        tmpIntArr[len++] = val[i];
                    }
                }
            }

			val = new int[len];
			Array.Copy(tmpIntArr, 0, val, 0, len);

            return Code128Utils.convertToCodewords(val, true);
		}

        //calculate EAN128 checksum
		public sealed override int[] appendCheckSum(int[] codewordSeq)
		{
			//filter out application identifier markers, FNC1 counts with value 102
			int[] tmpVal = new int[codewordSeq.Length];
			// tmpVal is codewordSeq without markers, so the positions used as weights count only
			// real codewords.
			int psn = 0;
			for (int i = 0; i < codewordSeq.Length; i++)
			{
                if ((codewordSeq[i] < AI_BASE || codewordSeq[i] > AI_BASE_LAST)
                    && (codewordSeq[i] < AI_COMPRESSED_BASE || codewordSeq[i] > AI_COMPRESSED_BASE_LAST))
                {
                    if (codewordSeq[i] == FNC1_VALUE)
                    {
                        tmpVal[psn++] = 102;
                    }
                    else
                    {
                        tmpVal[psn++] = codewordSeq[i];
                    }
                }
			}

			//calc checksum
			int checkSum = codewordSeq[0];  //start char already set in codewordSeq[0]
			for (int j = 1; j < psn; j++)
			{
				checkSum += j * tmpVal[j];
			}
			// Weighted sum modulo 103, with the start value unweighted. Example: start 104, then
			// 33 and 34 gives 104 + 1*33 + 2*34 = 205, and 205 % 103 = 102. codewordSeq must not
			// be empty, because index 0 is read unconditionally.
			checkSum = checkSum % 103;

			//append checksum to source
			return ConvertUtil.appendChecksum(codewordSeq, checkSum);
		}

        //convert EAN128 codeword value to EAN128 bar matrix
		public override AbstractBar[] translate(int[] codewordSeq)
		{
            //filter out application identifier markers
			int[] tmpVal = new int[codewordSeq.Length];
			int psn = 0;
			for (int i = 0; i < codewordSeq.Length; i++)
			{
                if ((codewordSeq[i] < AI_BASE || codewordSeq[i] > AI_BASE_LAST)
                    && (codewordSeq[i] < AI_COMPRESSED_BASE || codewordSeq[i] > AI_COMPRESSED_BASE_LAST))
                {
                    tmpVal[psn++] = codewordSeq[i];
                }
			}

			AbstractBar[] ret = new AbstractBar[getModuleCount(tmpVal)];
			for (int i = 0; i < ret.Length; i++)
			{
				ret[i] = new AbstractBar();
			}

			int pt = 0;
			// Index 0 is expected to be 103, 104 or 105. Any other value adds nothing for it, and
			// the loop below still starts at index 1.
			if (tmpVal[0] == 103)
			{
				pt = appendPattern(ret, pt, StartPatternA, false);
			}
			else if (tmpVal[0] == 104)
			{
				pt = appendPattern(ret, pt, StartPatternB, false);
			}
            else if (tmpVal[0] == 105)
            {
                pt = appendPattern(ret, pt, StartPatternC, false);
            }

			for (int i = 1; i < psn; i++)
			{
				pt = appendPattern(ret, pt, Patterns[tmpVal[i]], false);
			}

			// Written after every codeword, with the last flag set.
			appendPattern(ret, pt, StopPattern, true);

			return ret;
		}

        //encode EAN128 codeword to EAN128 bar matrix
		public override AbstractBar[][] translate2D(int[] codewordSeq)
		{
			AbstractBar[] bar = translate(codewordSeq);
			if (bar == null)
			{
				return null;
			}

			// One row, since this symbology is a single line of bars.
			AbstractBar[][] bars = new AbstractBar[1][];
			bars[0] = bar;

			return bars;
		}

        private int getModuleCount(int[] codewordSeq)
		{
			// Must cover every element that translate writes for the given sequence.
			return (codewordSeq.Length) * ElementsPerCharacter + StopPattern.Length;
		}

        //drop FNC1 characters and enclose each application identifier in parentheses
        public override PaintableText[] convertToHRI(int[] srcMsgSeqVal, bool hasChecksum)
        {
            int count = 0;
            for (int i = 0; i < srcMsgSeqVal.Length; i++)
            {
                if (srcMsgSeqVal[i] == FNC1_VALUE)
                {
                    ++count;
                }
            }
            // Exact size, because every FNC1 is dropped.
            int[] tmp = new int[srcMsgSeqVal.Length - count];
            count = 0;
            for (int i = 0; i < srcMsgSeqVal.Length; i++)
            {
                if (srcMsgSeqVal[i] != FNC1_VALUE)
                {
                    tmp[count++] = srcMsgSeqVal[i];
                }
            }

            PaintableText[] dataInfo = new PaintableText[1];    //eanUCC128 data has only one line
            int eanCount = 0;       //number of application identifier markers
            for (int i = 0; i < tmp.Length; i++)
            {
                if ((tmp[i] >= AI_BASE && tmp[i] <= AI_BASE_LAST) || 
                    (tmp[i] >= AI_COMPRESSED_BASE && tmp[i] <= AI_COMPRESSED_BASE_LAST))
                {
                    ++eanCount;
                }
            }

            int tpCount = 0;
            // Each marker slot becomes '(' and one more slot holds ')', so each marker adds one
            // net slot. Example: 4 values with one marker need 5.
            int[] tpValArr = new int[tmp.Length + eanCount];
            for (int i = 0; i < tmp.Length; i++)
            {
                if ((tmp[i] >= AI_BASE && tmp[i] <= AI_BASE_LAST) || 
                    (tmp[i] >= AI_COMPRESSED_BASE && tmp[i] <= AI_COMPRESSED_BASE_LAST))
                {                    
                    tpValArr[tpCount++] = '(';
                    // Example: AI_BASE + 2 copies the next 4 values between '(' and ')'. A marker
                    // followed by fewer than digitCount values throws IndexOutOfRangeException.
                    int digitCount = 2;
                    switch (tmp[i])
                    {
                        case AI_BASE: digitCount = 2; break;
                        case AI_BASE + 1: digitCount = 3; break;
                        case AI_BASE + 2: digitCount = 4; break;
                        case AI_BASE + 3: digitCount = 5; break;
                        case AI_BASE + 4: digitCount = 6; break;
                        case AI_BASE + 5: digitCount = 7; break;
                        case AI_COMPRESSED_BASE: digitCount = 2; break;
                        case AI_COMPRESSED_BASE + 1: digitCount = 3; break;
                        case AI_COMPRESSED_BASE + 2: digitCount = 4; break;
                        case AI_COMPRESSED_BASE + 3: digitCount = 5; break;
                        case AI_COMPRESSED_BASE + 4: digitCount = 6; break;
                        case AI_COMPRESSED_BASE + 5: digitCount = 7; break;
                        default: break;
                    }
                    for (int j = 0; j < digitCount; j++)
                    {
                        tpValArr[tpCount++] = tmp[i + j + 1];
                    }
                    
                    tpValArr[tpCount++] = ')';
                    
                    // Together with the loop's own ++, this moves past the marker and its digits.
                    i += digitCount;
                }
                else
                {
                    tpValArr[tpCount++] = tmp[i];
                }
            }

            dataInfo[0] = new PaintableText();
            dataInfo[0].textStr = ConvertUtil.convertToString(tpValArr);
            dataInfo[0].distanceY = textMarginInPixel;

            return dataInfo;
        }
    }
}
