/*
 * Encodes digits and uppercase letters as a four-state bar barcode, where each bar is a tracker,
 * ascender, descender or full bar. Input characters pass validation and stay as raw character
 * codes. appendCheckSum then adds one check character computed from a six-by-six grid. translate
 * turns the sequence into bars: one start bar, four bars per character from Patterns, then one
 * stop bar. emitBars sets each bar's height kind from the ratios that the constructor sets.
 */
using OnBarcode.Barcode.Inner;
using OnBarcode.Barcode.Inner.core;
using OnBarcode.Barcode.Inner.message;
using OnBarcode.Barcode.Inner.spec;
using OnBarcode.Barcode.Inner.spec.util;
using System;

namespace Symbologies
{
    internal class AlphanumericSymbology : BasicSpec
    {
        /// <summary>
        /// The four bar kinds used in the pattern tables. emitBars compares against them to choose
        /// the tracker, ascender, descender or full setting.
        /// </summary>
        static int NoBlock = 1; // tracker only
        static int Ascender = 2; // ascender bar
        static int Descender = 3; // descender bar
        static int FullBlock = 4; // full bar
        static int ModuleWidth = 1;  // module width
        /// <summary>
        /// Every entry in Patterns has exactly this many bars, and calculateLength relies on that
        /// to size the bar array.
        /// </summary>
        static int CodewordLength = 4;  // bars per codeword
        /// <summary>
        /// Laid out as six columns of six. Index (col-1)*6 + (row-1) selects the check character,
        /// with row and col each in the range 1..6.
        /// </summary>
        static char[] CheckCharacters = { '0', '1', '2', '3', '4',  '5', '6', '7',  '8', '9',
                             'A', 'B', 'C', 'D', 'E',  'F', 'G', 'H',  'I', 'J',
                             'K', 'L', 'M', 'N', 'O',  'P', 'Q', 'R',  'S', 'T',
                             'U', 'V', 'W', 'X', 'Y',  'Z' };
        static int[] StartPattern = {Ascender};
        static int[] StopPattern = {FullBlock};
        /// <summary>
        /// Bar patterns of the codewords '0'-'9' followed by 'A'-'Z'
        /// </summary>
        static int[][] Patterns = {
            new int[] { NoBlock, NoBlock, FullBlock, FullBlock },
            new int[] { NoBlock, Descender, Ascender, FullBlock },
            new int[] { NoBlock, Descender, FullBlock, Ascender },
            new int[] { Descender, NoBlock, Ascender, FullBlock },
            new int[] { Descender, NoBlock, FullBlock, Ascender },
            new int[] { Descender, Descender, Ascender, Ascender },
            new int[] { NoBlock, Ascender, Descender, FullBlock },
            new int[] { NoBlock, FullBlock, NoBlock, FullBlock },
            new int[] { NoBlock, FullBlock, Descender, Ascender },
            new int[] { Descender, Ascender, NoBlock, FullBlock },
            new int[] { Descender, Ascender, Descender, Ascender },
            new int[] { Descender, FullBlock, NoBlock, Ascender },
            new int[] { NoBlock, Ascender, FullBlock, Descender },
            new int[] { NoBlock, FullBlock, Ascender, Descender },
            new int[] { NoBlock, FullBlock, FullBlock, NoBlock },
            new int[] { Descender, Ascender, Ascender, Descender },
            new int[] { Descender, Ascender, FullBlock, NoBlock },
            new int[] { Descender, FullBlock, Ascender, NoBlock },
            new int[] { Ascender, NoBlock, Descender, FullBlock },
            new int[] { Ascender, Descender, NoBlock, FullBlock },
            new int[] { Ascender, Descender, Descender, Ascender },
            new int[] { FullBlock, NoBlock, NoBlock, FullBlock },
            new int[] { FullBlock, NoBlock, Descender, Ascender },
            new int[] { FullBlock, Descender, NoBlock, Ascender },
            new int[] { Ascender, NoBlock, FullBlock, Descender },
            new int[] { Ascender, Descender, Ascender, Descender },
            new int[] { Ascender, Descender, FullBlock, NoBlock },
            new int[] { FullBlock, NoBlock, Ascender, Descender },
            new int[] { FullBlock, NoBlock, FullBlock, NoBlock },
            new int[] { FullBlock, Descender, Ascender, NoBlock },
            new int[] { Ascender, Ascender, Descender, Descender },
            new int[] { Ascender, FullBlock, NoBlock, Descender },
            new int[] { Ascender, FullBlock, Descender, NoBlock },
            new int[] { FullBlock, Ascender, NoBlock, Descender },
            new int[] { FullBlock, Ascender, Descender, NoBlock },
            new int[] { FullBlock, FullBlock, NoBlock, NoBlock } };

        /// <summary>
        /// The full, ascender, descender and tracker ratios set here are the values that emitBars
        /// applies to each bar.
        /// </summary>
        public AlphanumericSymbology()
        {
            // Set the symbology default values
            type = IBarcode.RM4SCC;
            heightWidthRatio = 7.4f;
            intervalWidthRatio = 1.24f;
            trackFullRatio = 0.333333f; // Tracker coordinate
            ascenderFullRatio = 0.666666f; // Ascender coordinate
            descenderFullRatio = 0.666666f; // Descender coordinate
            featureChecksum = BasicSpec.FEATURE_REQUIRED;
            featureQuietZone = BasicSpec.FEATURE_OPTIONAL;
            featureBearerBar = BasicSpec.FEATURE_UNSUPPORTED;
            featureHRI = BasicSpec.FEATURE_OPTIONAL;
            quietZoneType = IBarcode.QUIETZONE_LEFTRIGHT;
            bearerBarType = IBarcode.BEARERBAR_NONE;
        }

        /// <summary>
        /// Only '0'-'9' and 'A'-'Z' pass, so lowercase letters and punctuation are rejected per
        /// character.
        /// </summary>
        protected override bool validate(int aCharVal)
        {
            return (aCharVal >= '0' && aCharVal <= '9')
                || (aCharVal >= 'A' && aCharVal <= 'Z');
        }

        public sealed override int[] validate(int[] srcValSeq)
        {
            return UserInput.filterFunctionCharacter(srcValSeq);
        }

        /// <summary>
        /// Codewords stay as the character codes themselves, for example 'A' stays 65.
        /// appendCheckSum and translate each map them to table positions.
        /// </summary>
        public override int[] convertCodeword(UserInput userInput)
        {
            return userInput.getValidMsgValSeq(true);
        }

        /// <summary>
        /// Each character at table position p (0-35; digits 0-9, letters 10-35) adds (p+1)%6 to the
        /// row sum and p/6+1 to the column sum. For "A1": '1' adds row 2 and col 1, and 'A' adds
        /// row 5 and col 2. The sums are row 7%6=1 and col 3%6=3, giving index (3-1)*6+1-1=12,
        /// which is 'C'. The result is a new array with the check character appended at the end.
        /// </summary>
        public sealed override int[] appendCheckSum(int[] codewordSeq)
        {
            int codewordLen = codewordSeq.Length;
            int checkSumRow = 0;
            int checkSumCol = 0;
            for (int i = 0; i < codewordLen; i++)
            {
                // The sequence is walked from the end, but the sums are simple additions, so the
                // order does not change the result.
                int rawCodewordVal = codewordSeq[codewordLen - 1 - i];
                if (rawCodewordVal >= '0' && rawCodewordVal <= '9')
                {
                    checkSumRow += (rawCodewordVal - '0' + 1) % 6;
                    checkSumCol += (rawCodewordVal - '0') / 6 + 1;
                }
                else if (rawCodewordVal >= 'A' && rawCodewordVal <= 'Z')
                {
                    checkSumRow += (rawCodewordVal - 'A' + 11) % 6;
                    checkSumCol += (rawCodewordVal - 'A' + 10) / 6 + 1;
                }
            }
            checkSumRow = checkSumRow % 6;
            // A remainder of 0 stands for the sixth row or column. This keeps both values in 1..6,
            // so the table index stays within 0-35.
            checkSumRow = checkSumRow == 0 ? 6 : checkSumRow;
            checkSumCol = checkSumCol % 6;
            checkSumCol = checkSumCol == 0 ? 6 : checkSumCol;
            int[] resultCodewordSeq = new int[codewordSeq.Length + 1];
            resultCodewordSeq[codewordSeq.Length] = CheckCharacters[(checkSumCol - 1) * 6 + checkSumRow - 1];
            Array.Copy(codewordSeq, 0, resultCodewordSeq, 0, codewordSeq.Length);
            return resultCodewordSeq;
        }

        /// <summary>
        /// The array length is start + stop + 4 per codeword. For "A1" plus its check character
        /// that is 1 + 1 + 3*4 = 14 bars. barcount tracks the next free slot from one pattern to
        /// the next.
        /// </summary>
        public override AbstractBar[] translate(int[] codewordSeq) {
            AbstractBar[] barSeq = new AbstractBar[calculateLength(codewordSeq)];
            for (int i = 0; i < barSeq.Length; i++) {
                barSeq[i] = new AbstractBar();
            }

            int barcount = 0;
            barcount = emitBars(barSeq, barcount, StartPattern, false);
            for (int i = 0; i < codewordSeq.Length; i++) {
                if (codewordSeq[i] >= '0' && codewordSeq[i] <= '9') {
                    int codewordval = codewordSeq[i] - '0';
                    barcount = emitBars(barSeq, barcount, Patterns[codewordval], false);
                } else if (codewordSeq[i] >= 'A' && codewordSeq[i] <= 'Z') {
                    int codewordval = codewordSeq[i] - 'A' + 10;
                    barcount = emitBars(barSeq, barcount, Patterns[codewordval], false);
                }
            }
            // isStop is true only for the stop pattern, so only the final bar of the symbol has no
            // interval after it.
            emitBars(barSeq, barcount, StopPattern, true);
            return barSeq;
        }

        /// <summary>
        /// This symbology is one-dimensional, so there is no 2D bar matrix to return.
        /// </summary>
        public override AbstractBar[][] translate2D(int[] codewordSeq) {
            // If not handle it here, return null
            return null;
        }

        /// <summary>
        /// Returns the total number of bars for the codeword sequence
        /// </summary>
        private int calculateLength(int[] codewordSeq) {
            int len = StartPattern.Length + StopPattern.Length;
            len += codewordSeq.Length * CodewordLength;
            return len;
        }

        /// <summary>
        /// Fills pattern.Length consecutive bars starting at count and returns the index just past
        /// them. Any value that is not full, ascender or descender is drawn as a tracker.
        /// </summary>
        private int emitBars(AbstractBar[] barSeq, int count, int[] pattern, bool isStop) {
            int k = count;
            for (int l = 0; l < pattern.Length; l++) {
                barSeq[k].setType(AbstractBar.TYPE_BAR);
                if (pattern[l] == FullBlock) {
                    barSeq[k].setTypeEx(AbstractBar.TYPEEX_FULL);
                }
                else if (pattern[l] == Ascender) {
                    barSeq[k].setAscender(ascenderFullRatio);
                }
                else if (pattern[l] == Descender) {
                    barSeq[k].setDescender(descenderFullRatio);
                }
                else { // pattern[l] == NoBlock
                    barSeq[k].setTracker(trackFullRatio);
                }
                barSeq[k].setModuleWidth(ModuleWidth);
                // Every bar gets a trailing interval, except the last bar of the stop pattern.
                barSeq[k].setInterval(l < pattern.Length - 1 || !isStop);
                k++;
            }
            return k;
        }

        /// <summary>
        /// Human-readable text is a single element holding the whole message as a string. It is
        /// offset vertically by the text margin in pixels.
        /// </summary>
        public override PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum) {
            PaintableText[] hriSeqWrapper = new PaintableText[1];
            hriSeqWrapper[0] = new PaintableText();
            hriSeqWrapper[0].textStr = ConvertUtil.convertToString(msgSeqVal);
            hriSeqWrapper[0].distanceY = textMarginInPixel;
            return hriSeqWrapper;
        }
    }
}
