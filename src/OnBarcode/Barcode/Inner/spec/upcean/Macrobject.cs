/*
 * Builds the bar and space element arrays for 2-digit and 5-digit EAN/UPC add-on symbols, plus the
 * single human-readable text shown above them. translateSupplementary2 and translateSupplementary5
 * allocate calWidth(sData) elements, then write the guard, the digit patterns and the delineators
 * in order through assignBarValue. Each call returns the next free index, which is passed on to
 * the next call. After that, assignBarHeight marks a run of the digit elements as descenders. The
 * 2-digit form picks each digit's pattern table from the value of the two digits, and the 5-digit
 * form picks it from a weighted checksum looked up in CODING_SET. convertToHRI sets its start and
 * stop bar ids against this same element layout, so changing the length of the guard, delineator
 * or digit patterns moves the text range too.
 */
using OnBarcode.Barcode.Inner.core;
using OnBarcode.Barcode.Inner.message;
using OnBarcode.Barcode.Inner.spec.util;

namespace OnBarcode.Barcode.Inner.spec.upcean
{
    ///  Implementation of spec: EAN/UPC addenda
    internal class Macrobject : BasicSpec
    {
        /// <summary>
        /// Module widths. The BAR and SPACE constants have equal values, so an element's colour
        /// comes from where it sits in assignBarValue's alternation, not from which constant it
        /// uses.
        /// </summary>
        protected static int BAR_X = 1;
        protected static int BAR_2X = 2;
        protected static int BAR_3X = 3;
        protected static int BAR_4X = 4;
        protected static int SPACE_X = 1;
        protected static int SPACE_2X = 2;
        protected static int SPACE_3X = 3;
        protected static int SPACE_4X = 4;
        /// <summary>
        /// Elements per encoded digit; this must equal the row length of the digit tables, because
        /// calWidth and the HRI stop index both count with it.
        /// </summary>
        protected static int BAR_PER_CHAR = 4;
        protected static char[] ENCODEABLE_CHAR_SET = new[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
        protected static int[] NORMAL_GUARD = new int[] { BAR_X, SPACE_X, BAR_X };
        protected static int[] CENTRE_GUARD = new int[] { SPACE_X, BAR_X, SPACE_X, BAR_X, SPACE_X };
        protected static int[] SPECIAL_GUARD = new int[] { SPACE_X, BAR_X, SPACE_X, BAR_X, SPACE_X, BAR_X };
        /// <summary>
        /// Written bar-first at indices 0 to 2, so its length, 3, is the index of the first digit
        /// element; both translate methods and the HRI start id use that offset.
        /// </summary>
        protected static int[] ADDON_GUARD = new int[] { BAR_X, SPACE_X, BAR_2X };
        /// <summary>
        /// Written space-first after every digit except the last one.
        /// </summary>
        protected static int[] ADDON_DELINEATOR = new int[] { SPACE_X, BAR_X };
        /// <summary>
        /// Rows are indexed by digit value. Each row has four widths that sum to seven modules and
        /// starts with a space, which is why the digits are written with barFirst false.
        /// </summary>
        protected static int[][] ENCODE_CHAR_A = new int[][]
                                                 {
                                                     new int[] { SPACE_3X, BAR_2X, SPACE_X, BAR_X },
                                                     new int[] { SPACE_2X, BAR_2X, SPACE_2X, BAR_X },
                                                     new int[] { SPACE_2X, BAR_X, SPACE_2X, BAR_2X },
                                                     new int[] { SPACE_X, BAR_4X, SPACE_X, BAR_X },
                                                     new int[] { SPACE_X, BAR_X, SPACE_3X, BAR_2X },
                                                     new int[] { SPACE_X, BAR_2X, SPACE_3X, BAR_X },
                                                     new int[] { SPACE_X, BAR_X, SPACE_X, BAR_4X },
                                                     new int[] { SPACE_X, BAR_3X, SPACE_X, BAR_2X },
                                                     new int[] { SPACE_X, BAR_2X, SPACE_X, BAR_3X },
                                                     new int[] { SPACE_3X, BAR_X, SPACE_X, BAR_2X }
                                                 };
        /// <summary>
        /// Same layout as ENCODE_CHAR_A; which table a digit uses is decided per digit position by
        /// the translate methods.
        /// </summary>
        protected static int[][] ENCODE_CHAR_B = new int[][]
                                                 {
                                                     new int[] { SPACE_X, BAR_X, SPACE_2X, BAR_3X },
                                                     new int[] { SPACE_X, BAR_2X, SPACE_2X, BAR_2X },
                                                     new int[] { SPACE_2X, BAR_2X, SPACE_X, BAR_2X },
                                                     new int[] { SPACE_X, BAR_X, SPACE_4X, BAR_X },
                                                     new int[] { SPACE_2X, BAR_3X, SPACE_X, BAR_X },
                                                     new int[] { SPACE_X, BAR_3X, SPACE_2X, BAR_X },
                                                     new int[] { SPACE_4X, BAR_X, SPACE_X, BAR_X },
                                                     new int[] { SPACE_2X, BAR_X, SPACE_3X, BAR_X },
                                                     new int[] { SPACE_3X, BAR_X, SPACE_2X, BAR_X },
                                                     new int[] { SPACE_2X, BAR_X, SPACE_X, BAR_3X }
                                                 };
        protected static int[][] ENCODE_CHAR_C = new int[][]
                                                 {
                                                     new int[] { BAR_3X, SPACE_2X, BAR_X, SPACE_X },
                                                     new int[] { BAR_2X, SPACE_2X, BAR_2X, SPACE_X },
                                                     new int[] { BAR_2X, SPACE_X, BAR_2X, SPACE_2X },
                                                     new int[] { BAR_X, SPACE_4X, BAR_X, SPACE_X },
                                                     new int[] { BAR_X, SPACE_X, BAR_3X, SPACE_2X },
                                                     new int[] { BAR_X, SPACE_2X, BAR_3X, SPACE_X },
                                                     new int[] { BAR_X, SPACE_X, BAR_X, SPACE_4X },
                                                     new int[] { BAR_X, SPACE_3X, BAR_X, SPACE_2X },
                                                     new int[] { BAR_X, SPACE_2X, BAR_X, SPACE_3X },
                                                     new int[] { BAR_3X, SPACE_X, BAR_X, SPACE_2X }
                                                 };
        protected static int SET_A = 0;
        protected static int SET_B = 1;
        /// <summary>
        /// Rows are indexed by the 5-digit checksum (0 to 9) and columns by digit position; each
        /// entry selects table A or B for that digit.
        /// </summary>
        private static int[][] CODING_SET = new int[][]
                                            {
                                                new int[] { SET_B, SET_B, SET_A, SET_A, SET_A },
                                                new int[] { SET_B, SET_A, SET_B, SET_A, SET_A },
                                                new int[] { SET_B, SET_A, SET_A, SET_B, SET_A },
                                                new int[] { SET_B, SET_A, SET_A, SET_A, SET_B },
                                                new int[] { SET_A, SET_B, SET_B, SET_A, SET_A },
                                                new int[] { SET_A, SET_A, SET_B, SET_B, SET_A },
                                                new int[] { SET_A, SET_A, SET_A, SET_B, SET_B },
                                                new int[] { SET_A, SET_B, SET_A, SET_B, SET_A },
                                                new int[] { SET_A, SET_B, SET_A, SET_A, SET_B },
                                                new int[] { SET_A, SET_A, SET_B, SET_A, SET_B }
                                            };
        /// <summary>
        /// Ratio passed to setDescender for the digit elements of both add-on widths.
        /// </summary>
        private static float ADDON_DESCENDER_RATIO = 0.95f;

        public Macrobject()
        {
            supplementaryPrimeRatio = 0.892057f;
            typeTwoWidth = false;
            typeContinuous = true;
            typeSingleColor = false;
            typeSingleHeight = false;
        }

        public override int[] validate(int[] srcValSeq)
        {
            return null;
        }

        public override int[] appendCheckSum(int[] codewordSeq)
        {
            return null;
        }

        public override AbstractBar[] translate(int[] codewordSeq)
        {
            return null;
        }

        public override PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
        {
            return null;
        }

        protected override bool validate(int aCharVal)
        {
            // Accepts only the character codes '0' to '9', the same set as ENCODEABLE_CHAR_SET.
            return aCharVal >= '0' && aCharVal <= '9';
        }

        public override int[] convertCodeword(UserInput userInput)
        {
            return userInput.getValidMsgValSeq(true);
        }

        /// <summary>
        /// Writes src into consecutive target slots from startId, alternating bar and space;
        /// barFirst sets the type of the first element (bar when true, space when false). Returns the
        /// next free index. lastChar is not read.
        /// </summary>
        protected int assignBarValue(AbstractBar[] target, int startId, int[] src, bool lastChar, bool barFirst)
        {
            int targetId = startId;
            for (int srcId = 0; srcId < src.Length; srcId++)
            {
                // Even source positions take the barFirst type and odd positions take the other,
                // so a pattern that starts with a space must be written with barFirst false.
                if (srcId % 2 == 0)
                {
                    target[targetId].setType(barFirst ? AbstractBar.TYPE_BAR : AbstractBar.TYPE_SPACE);
                }
                else
                {
                    target[targetId].setType(barFirst ? AbstractBar.TYPE_SPACE : AbstractBar.TYPE_BAR);
                }
                target[targetId].setModuleWidth(src[srcId]);
                target[targetId].setInterval(false);
                targetId++;
            }
            return targetId;
        }

        protected void assignBarHeight(AbstractBar[] target, int startId, int stopId, int type, float ratio)
        {
            // The range is half-open, so target[stopId] itself is not changed; any type other than
            // the three listed resets the height ratio to 1.0.
            for (int i = startId; i < stopId; i++)
            {
                switch (type)
                {
                    case AbstractBar.TYPEEX_ASCENDER:
                        target[i].setAscender(ratio);
                        break;
                    case AbstractBar.TYPEEX_DESCENDER:
                        target[i].setDescender(ratio);
                        break;
                    case AbstractBar.TYPEEX_TRACKER:
                        target[i].setTracker(ratio);
                        break;
                    default:
                        target[i].setHeightRatio(1.0f);
                        break;
                }
            }
        }

        protected AbstractBar[] translateSupplementary2(string sData)
        {
            if (sData == null)
            {
                return null;
            }
            // For two digits this gives 3 + 2 + 8 = 13 elements. Every slot needs an object before
            // assignBarValue can call setters on it.
            AbstractBar[] target = new AbstractBar[calWidth(sData)];
            for (int i = 0; i < target.Length; i++)
            {
                target[i] = new AbstractBar();
            }
            int barIndex = 0;
            int mainHeightStartIndex = 0;
            // The guard fills indices 0 to 2, and barIndex becomes 3, where the first digit
            // starts.
            barIndex = assignBarValue(target, barIndex, ADDON_GUARD, false, true);
            int firstNum = sData[0] - '0';
            int secondNum = sData[1] - '0';
            // The digits read as a two-digit number; its remainder mod 4 chooses the first digit's
            // table and its parity chooses the second's. For "34": 34 % 4 = 2, so the first digit
            // uses B, and 34 % 2 = 0, so the second uses A.
            int specialValue = firstNum * 10 + secondNum;
            mainHeightStartIndex = barIndex;
            if ((firstNum >= 0) | (firstNum <= 9))
            {
                if ((specialValue % 4) < 2)
                {
                    barIndex = assignBarValue(target, barIndex, ENCODE_CHAR_A[firstNum], false, false);
                }
                else
                {
                    barIndex = assignBarValue(target, barIndex, ENCODE_CHAR_B[firstNum], false, false);
                }
            }
            barIndex = assignBarValue(target, barIndex, ADDON_DELINEATOR, false, false);
            if ((secondNum >= 0) | (secondNum <= 9))
            {
                if ((specialValue % 2) == 0)
                {
                    // The second digit fills indices 9 to 12, leaving barIndex at 13, the array
                    // length.
                    barIndex = assignBarValue(target, barIndex, ENCODE_CHAR_A[secondNum], true, false);
                }
                else
                {
                    barIndex = assignBarValue(target, barIndex, ENCODE_CHAR_B[secondNum], true, false);
                }
            }
            // With stop 12, the descender is set on indices 3 to 11 only; the final element, index
            // 12, is left out.
            assignBarHeight(target, mainHeightStartIndex, barIndex - 1, AbstractBar.TYPEEX_DESCENDER, ADDON_DESCENDER_RATIO);
            return target;
        }

        protected AbstractBar[] translateSupplementary5(string sData)
        {
            if (sData == null)
            {
                return null;
            }
            // For five digits this gives 3 + 8 + 20 = 31 elements.
            AbstractBar[] target = new AbstractBar[calWidth(sData)];
            for (int i = 0; i < target.Length; i++)
            {
                target[i] = new AbstractBar();
            }
            int barIndex = 0;
            int mainHeightStartIndex = 0;
            barIndex = assignBarValue(target, barIndex, ADDON_GUARD, false, true);
            int specialValue = 0;
            int intCharVal;
            // Digits at positions 0, 2 and 4 are weighted 3, and those at positions 1 and 3 are
            // weighted 9. For "12345": 3 + 18 + 9 + 36 + 15 = 81, and 81 mod 10 = 1, so
            // CODING_SET[1] gives B, A, B, A, A.
            for (int cId = 0; cId < 5; cId++)
            {
                intCharVal = sData[cId] - '0';
                specialValue += (cId % 2 == 0) ? intCharVal * 3 : intCharVal * 9;
            }
            specialValue %= 10;
            mainHeightStartIndex = barIndex;
            int digit;
            // Each of the first four digits is followed by a delineator, which takes six elements
            // per pass, so barIndex ends at 3 + 24 = 27.
            for (int cId = 0; cId < 4; cId++)
            {
                digit = sData[cId] - '0';
                if ((digit >= 0) | (digit <= 9))
                {
                    if (CODING_SET[specialValue][cId] == SET_A)
                    {
                        barIndex = assignBarValue(target, barIndex, ENCODE_CHAR_A[digit], false, false);
                    }
                    else
                    {
                        barIndex = assignBarValue(target, barIndex, ENCODE_CHAR_B[digit], false, false);
                    }
                }
                barIndex = assignBarValue(target, barIndex, ADDON_DELINEATOR, false, false);
            }
            // Descenders go on indices 3 to 26. The fifth digit is written afterwards at indices
            // 27 to 30 and gets no height call here.
            assignBarHeight(target, mainHeightStartIndex, barIndex, AbstractBar.TYPEEX_DESCENDER, ADDON_DESCENDER_RATIO);
            int lastNum = sData[4] - '0';
            if ((lastNum >= 0) | (lastNum <= 9))
            {
                if (CODING_SET[specialValue][4] == SET_A)
                {
                    barIndex = assignBarValue(target, barIndex, ENCODE_CHAR_A[lastNum], true, false);
                }
                else
                {
                    barIndex = assignBarValue(target, barIndex, ENCODE_CHAR_B[lastNum], true, false);
                }
            }
            return target;
        }

        private int calWidth(string sData)
        {
            // Counts guard elements, one delineator per gap between digits, and four elements per
            // digit: 13 for two digits and 31 for five.
            return ADDON_GUARD.Length + ADDON_DELINEATOR.Length * (sData.Length - 1) + sData.Length * BAR_PER_CHAR;
        }

        /// <summary>
        /// Builds one text placed above the add-on. It returns null when there are no values or
        /// when they convert to an empty string.
        /// </summary>
        public new PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum, int index)
        {
            if (msgSeqVal == null || msgSeqVal.Length == 0)
            {
                return null;
            }
            string str = ConvertUtil.convertToString(msgSeqVal);
            if (str == null || str.Length == 0)
            {
                return null;
            }
            PaintableText[] texts = new PaintableText[1];
            texts[0] = new PaintableText();
            texts[0].textStr = str;
            texts[0].position = PaintableText.TEXT_POSITION_TOPCENTER;
            // Index 3 is the first element after the add-on guard, matching where the translate
            // methods start writing digits.
            texts[0].startBarId = ADDON_GUARD.Length;
            if (str.Length == 2)
            {
                // For two digits this is 3 + 2 + 8 - 1 = 12, the last element of the symbol.
                texts[0].stopBarId = ADDON_GUARD.Length + ADDON_DELINEATOR.Length * (str.Length - 1) + str.Length * BAR_PER_CHAR - 1;
            }
            if (str.Length == 5)
            {
                // For five digits this is 3 + 8 + 20 - 3 = 28, which falls inside the last digit's
                // elements (27 to 30). For any other length the ids stay at -1, so updateLocation
                // spans all bars of the parent.
                texts[0].stopBarId = ADDON_GUARD.Length + ADDON_DELINEATOR.Length * (str.Length - 1) + str.Length * BAR_PER_CHAR - 3;
            }
            texts[0].distanceX = 0;
            // In updateLocation's TOPCENTER branch, y = r.Y - height - distanceY, so -2 places the
            // text 2 units lower, nearer the bars. That branch only runs with the default centre
            // alignment set by the constructor.
            texts[0].distanceY = -2;
            return texts;
        }
    }

}
