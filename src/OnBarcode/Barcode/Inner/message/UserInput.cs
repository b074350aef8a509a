/*
 * Turns a raw message string and an optional supplementary string into a sequence of integer
 * values for the encoders. assignDataMessage scans the message once. It replaces recognised tilde
 * escapes and bracketed FNC1 escapes with control entries in a CtrlFuncMgr, and for some escapes
 * with a value in the sequence. It then appends a length marker and the supplementary characters.
 * A spec's validation later hands back a checked sequence through setValidMsgValSeq, which splits
 * it into prime and supplementary parts for getValidMsgValSeq and getValidMsgString. The
 * FeatureSupport flags decide which escapes are parsed, so setFeatureSupport has to come before
 * assignDataMessage.
 */
using System;
using OnBarcode.Barcode.Inner.spec;

namespace OnBarcode.Barcode.Inner.message {
	public class UserInput {
		/// <summary>
		/// Capacity of the scratch buffer in _assignDataMessage; message values, the supplementary
		/// marker and the supplementary characters together must fit in it.
		/// </summary>
		public const int MAX_CHAR_NUM = 8000;
		/// <summary>
		/// Every ENCODE_ constant here is at least ENCODE_FUNCTION_VALUE_BASE, above any char code
		/// or escape value, so filterFunctionCharacter and BasicSpec.isFunctionValue can separate
		/// them with one comparison.
		/// </summary>
		public const int ENCODE_FUNCTION_VALUE_BASE = 2752512;
		public const int ENCODE_SUPPLEMENTARY_MSG_2 = 2752513;
		public const int ENCODE_SUPPLEMENTARY_MSG_5 = 2752514;
		public const int ENCODE_SUPPLEMENTARY_MSG_N = 2752527;
		public const int ENCODE_TILDE_VALUE = 2752768;
		public const int ENCODE_ECI_VALUE = 2753024;
		public const int ENCODE_FNC1_VALUE = 2753536;
		public const int ENCODE_FNC1_1ST_VALUE = 2753537;
		public const int ENCODE_FNC1_2ND_VALUE = 2753538;
		public const int ENCODE_SJIS_VALUE = 2754560;
		public const int ENCODE_MACRO_VALUE = 2756608;
		public const int ENCODE_FILE_ID_VALUE = 2756609;
		public const int ENCODE_READER_PROG_VALUE = 2760704;
		public const int ENCODE_MACRO_5_VALUE = 2760705;
		public const int ENCODE_MACRO_6_VALUE = 2760706;
		public const int ENCODE_SYMBOLOGY_FUNCTION_VALUE_BASE = 4194304;
		public const int ENCODE_CODE128_FUNCTION_VALUE_BASE = 4194560;
		public const int ENCODE_CODE128_FUNCTION_VALUE_END = 4194815;
		private const int FNC1_CHAR_LENGTH = 10;
		private const char FNC1_INDICATOR = '~';
		private const string FNC1_ESC = "[FNC1]";
		private const int FNC1_1ST_ESC_LENGTH = 6;
		private const string FNC1_1ST_ESC = "[FNC1-1]";
		private const int FNC1_2ND_ESC_LENGTH = 8;
		private const string FNC1_2ND_ESC = "[FNC1-2]";
		private const int MACROPDF_417_ESC_LENGTH = 11;
		private const int MACROPDF_417_NUMERIC_LENGTH = 8;
		private const int FILE_NAME_LENGTH = 3;
		private FeatureSupport featureSupport;
		private string rawMsgStr;
		private string rawSMsgStr;
		/// <summary>
		/// Set by assignDataMessage and null until then; getMsgValSeqWithFNC1, getMsgValSeqStr and
		/// BasicSpec.verify read it.
		/// </summary>
		private int[] msgValSeq;
		/// <summary>
		/// Filled by setValidMsgValSeq: the prime part, and the supplementary part without its
		/// marker, which is null when there is none.
		/// </summary>
		private int[] validMsgValSeq;
		private int[] supplementaryMsgValSeq;
		private CtrlFuncMgr ctrlFuncMgr;
		/// <summary>
		/// For each "[FNC1]", the number of message values written before it; the list is ascending
		/// because positions are added in scan order.
		/// </summary>
		private System.Collections.Generic.List<int> fnc1Positions;

		public UserInput() {
			this.featureSupport = new FeatureSupport();
			this.rawMsgStr = "";
			this.rawSMsgStr = "";
			this.msgValSeq = null;
			this.validMsgValSeq = null;
			this.supplementaryMsgValSeq = null;
			this.ctrlFuncMgr = new CtrlFuncMgr();
			this.fnc1Positions = new System.Collections.Generic.List<int>();
		}

		/// <summary>
		/// data must be non-null because its Length is read, while sData may be null or empty when
		/// there is no supplementary part. Each call adds control entries to the CtrlFuncMgr
		/// created in the constructor.
		/// </summary>
		public void assignDataMessage(String data, String sData) {
			rawMsgStr = data;
			rawSMsgStr = sData;
			_assignDataMessage();
		}

		private void _assignDataMessage() {
			int[] tmpMsgValSeq = new int[MAX_CHAR_NUM];
			int msgIdx = 0;
			int rawMsgLen = rawMsgStr.Length;
			fnc1Positions.Clear();
			// Each pass consumes one character, and a recognised escape also skips offset more
			// through i += offset. For example, "A~065B" with tilde escapes on gives [65, 65, 66]:
			// at i = 1 _macroSymbol reads "065" and returns 3, so the loop resumes at i = 5.
			for (int i = 0; i < rawMsgLen; i++) {
				char chVal = rawMsgStr[i];
				int offset = 0;
				// resMsgVal[0] counts the filled slots: 0 means no escape, 1 means a code in [1],
				// and 2 means a code in [1] plus a value in [2].
				int[] resMsgVal = new int[11];
				resMsgVal[0] = 0;
				if (featureSupport.IsTilde() && chVal == FNC1_INDICATOR) {
					offset = _macroSymbol(resMsgVal, i, rawMsgLen);
				}

				if (resMsgVal[0] == 0 && featureSupport.IsFNC1() && chVal == FNC1_ESC[0]) {
					offset = _fnc1Symbol(resMsgVal, i, rawMsgLen);
				}

				if (resMsgVal[0] > 0) {
					i += (offset > 0) ? offset : 0;
					// Codes with only one filled slot are registered with 0 as their value.
					if (resMsgVal[0] < 2) {
						ctrlFuncMgr.addCtrlItem(resMsgVal[1], 0, msgIdx);
					} else {
						ctrlFuncMgr.addCtrlItem(resMsgVal[1], resMsgVal[2], msgIdx);
					}
					// Tilde and SJIS escapes add their number as a message value, FNC1 adds only a
					// recorded position, and the remaining codes live only in ctrlFuncMgr.
					if (resMsgVal[1] == ENCODE_TILDE_VALUE || resMsgVal[1] == ENCODE_SJIS_VALUE) {
						tmpMsgValSeq[msgIdx++] = resMsgVal[2];
					} else if (resMsgVal[1] == ENCODE_FNC1_VALUE) {
						fnc1Positions.Add(msgIdx);
					}
				} else {
					// Unmatched characters pass through as their char code, including a '~' or '['
					// that starts no recognised escape.
					tmpMsgValSeq[msgIdx++] = chVal;
				}
			}

			// Add the supplementary characters at the end of message.
			if (rawSMsgStr != null && rawSMsgStr.Length > 0) {
				// setValidMsgValSeq later reads this length to split the validated sequence.
				featureSupport.setSupplementaryLen(rawSMsgStr.Length);
				if (rawSMsgStr.Length == 2) {
					tmpMsgValSeq[msgIdx++] = ENCODE_SUPPLEMENTARY_MSG_2; // Special char for 2-digits SMessage.
				} else if (rawSMsgStr.Length == 5) {
					tmpMsgValSeq[msgIdx++] = ENCODE_SUPPLEMENTARY_MSG_5; // Special char for 5-digits SMessage.
				} else {
					tmpMsgValSeq[msgIdx++] = ENCODE_SUPPLEMENTARY_MSG_N; // Special char for N-digits SMessage.
				}
				// Supplementary characters go in as raw char codes with no escape parsing. For
				// example, sData "12" appends [ENCODE_SUPPLEMENTARY_MSG_2, 49, 50].
				for (int i = 0; i < rawSMsgStr.Length; i++) {
					tmpMsgValSeq[msgIdx++] = rawSMsgStr[i];
				}
			}
			// Trims the scratch buffer to the values actually written.
			msgValSeq = new int[msgIdx];
			Array.Copy(tmpMsgValSeq, 0, msgValSeq, 0, msgIdx);
		}

		/// <summary>
		/// Parses the text after a '~' at idx, fills resMsgVal and returns how many characters
		/// after the '~' it used. It returns 0 and leaves resMsgVal[0] at 0 when nothing matches. A
		/// form is tried only when idx &lt; msgLen - n leaves n characters after the '~' and
		/// _checkRange confirms they are digits.
		/// </summary>
		private int _macroSymbol(int[] resMsgVal, int idx, int msgLen) {
			// The one-digit forms ~3, ~5 and ~6 are tried first, except that "~6" followed by a
			// six-digit character form such as "~600065" is left to that form. For example, "~5"
			// maps to ENCODE_MACRO_5_VALUE and returns offset 1.
			if (idx < msgLen - 1 && _checkRange(idx + 1, 1)) {
				int value = _getNumFromRawMsg(idx + 1, 1);
				if (value == 3) {
					resMsgVal[0] = 1;
					resMsgVal[1] = ENCODE_READER_PROG_VALUE;
					return 1;
				} else if (value == 5) {
					resMsgVal[0] = 1;
					resMsgVal[1] = ENCODE_MACRO_5_VALUE;
					return 1;
				} else if (value == 6 && !(idx < msgLen - 6 && _checkRange(idx + 1, 6) && _isInRange(_getNumFromRawMsg(idx + 1, 6) - 600000))) {
					resMsgVal[0] = 1;
					resMsgVal[1] = ENCODE_MACRO_6_VALUE;
					return 1;
				}
			}

			// Three digits from 000 to 255 become a value of that number. Larger three-digit
			// prefixes go to longer forms, chosen by the first digit. A 6 with six digits gives
			// the number minus 600000 if that lies in 0..0xFFFF, and a 9 does the same as an SJIS
			// value. A 7 with seven digits gives an ECI value of the number minus 7000000, with no
			// range check. For example, "~600300" reads 600 first, then 600300 - 600000 = 300.
			if (idx < msgLen - 3 && _checkRange(idx + 1, 3)) {
				int value = _getNumFromRawMsg(idx + 1, 3);

				if (_isCharVal(value)) {
					resMsgVal[0] = 2;
					resMsgVal[1] = ENCODE_TILDE_VALUE;
					resMsgVal[2] = value;
					return 3;
				}

				if (idx < msgLen - 6 && _checkRange(idx + 1, 6) && (_getNumFromRawMsg(idx + 1, 1) == 6)) {
					value = _getNumFromRawMsg(idx + 1, 6) - 600000;
					if (_isInRange(value)) {
						resMsgVal[0] = 2;
						resMsgVal[1] = ENCODE_TILDE_VALUE;
						resMsgVal[2] = value;
						return 6;
					}
				} else if (idx < msgLen - 6 && _checkRange(idx + 1, 6) && (_getNumFromRawMsg(idx + 1, 1) == 9)) {
					value = _getNumFromRawMsg(idx + 1, 6) - 900000;
					if (_isInRange(value)) {
						resMsgVal[0] = 2;
						resMsgVal[1] = ENCODE_SJIS_VALUE;
						resMsgVal[2] = value;
						return 6;
					}
				} else if (idx < msgLen - 7 && _checkRange(idx + 1, 7) && (_getNumFromRawMsg(idx + 1, 1) == 7)) {
					value = _getNumFromRawMsg(idx + 1, 7) - 7000000;

					resMsgVal[0] = 2;
					resMsgVal[1] = ENCODE_ECI_VALUE;
					resMsgVal[2] = value;
					return 7;
				}
			}

			return 0;
		}

		/// <summary>
		/// Matches "[FNC1]", "[FNC1-1]", or "[FNC1-2]" plus three digits, and returns the
		/// characters used beyond the '[', for example 5 for "[FNC1]". The check idx &lt; msgLen -
		/// 5 guarantees six characters for the first Substring, and idx &lt; msgLen - 7 guarantees
		/// eight for the second.
		/// </summary>
		private int _fnc1Symbol(int[] resMsgVal, int idx, int msgLen) {
			if (idx < msgLen - 5) {
				String str = rawMsgStr.Substring(idx, FNC1_ESC.Length);
				if (str.CompareTo(FNC1_ESC) == 0) {
					resMsgVal[0] = 1;
					resMsgVal[1] = ENCODE_FNC1_VALUE;
					return FNC1_ESC.Length - 1;
				}

				if (idx < msgLen - 7) {
					// FNC1_1ST_ESC_LENGTH + 2 is 8, the length of both "[FNC1-1]" and "[FNC1-2]".
					str = rawMsgStr.Substring(idx, FNC1_1ST_ESC_LENGTH + 2);

					if (str.CompareTo(FNC1_1ST_ESC) == 0) {
						resMsgVal[0] = 1;
						resMsgVal[1] = ENCODE_FNC1_1ST_VALUE;
						return FNC1_1ST_ESC_LENGTH + 2 - 1;
					} else if (str.CompareTo(FNC1_2ND_ESC) == 0) {
						if (idx < msgLen - 10 && _checkRange(idx + FNC1_2ND_ESC_LENGTH, 3)) {
							int value = _getNumFromRawMsg(idx + FNC1_2ND_ESC_LENGTH, 3);
							resMsgVal[0] = 2;
							resMsgVal[1] = ENCODE_FNC1_2ND_VALUE;
							resMsgVal[2] = value;
							return FNC1_2ND_ESC_LENGTH + 3 - 1;
						}
						// Without three digits after "[FNC1-2]", this returns 7 but leaves
						// resMsgVal[0] at 0. The caller then ignores the offset and keeps the text
						// as ordinary characters.
						return FNC1_1ST_ESC_LENGTH + 2 - 1;
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// Drops every value at or above ENCODE_FUNCTION_VALUE_BASE, keeps the order, and returns a
		/// new array sized to what remains. For example, [65, ENCODE_FNC1_VALUE, 66] gives [65,
		/// 66], and an empty input gives an empty array.
		/// </summary>
		public static int[] filterFunctionCharacter(int[] srcValSeq) {
			int[] tmpTarSeq = new int[srcValSeq.Length];
			int filteredLen = 0;
			for (int i = 0; i < srcValSeq.Length; i++) {
				if (srcValSeq[i] < ENCODE_FUNCTION_VALUE_BASE) {
					tmpTarSeq[filteredLen++] = srcValSeq[i];
				}
			}

			int[] tarSeq = new int[filteredLen];
			Array.Copy(tmpTarSeq, 0, tarSeq, 0, filteredLen);
			return tarSeq;
		}

		/// <summary>
		/// Same filtering, but each occurrence of validFuncCode is also kept.
		/// </summary>
		public static int[] filterFunctionCharacter(int[] srcValSeq, int validFuncCode) {
			int[] tmpTarSeq = new int[srcValSeq.Length];
			int filteredLen = 0;
			for (int i = 0; i < srcValSeq.Length; i++) {
				if (srcValSeq[i] < ENCODE_FUNCTION_VALUE_BASE || srcValSeq[i] == validFuncCode) {
					tmpTarSeq[filteredLen++] = srcValSeq[i];
				}
			}

			int[] tarSeq = new int[filteredLen];
			Array.Copy(tmpTarSeq, 0, tarSeq, 0, filteredLen);
			return tarSeq;
		}

		/// <summary>
		/// Range accepted for the three-digit tilde form.
		/// </summary>
		private bool _isCharVal(int chVal) {
			return chVal >= 0x00 && chVal <= 0xFF;
		}

		/// <summary>
		/// Range accepted for six-digit tilde and SJIS results.
		/// </summary>
		private bool _isInRange(int distVal) {
			return distVal >= 0x00 && distVal <= 0xFFFF;
		}

		private bool _isDigit(char chVal) {
			return chVal >= '0' && chVal <= '9';
		}

		private int _charToDigit(char chVal) {
			return _isDigit(chVal) ? chVal - '0' : -1;
		}

		/// <summary>
		/// Has no bounds check; callers first make sure idx + numOfDigits - 1 lies inside
		/// rawMsgStr.
		/// </summary>
		private bool _checkRange(int idx, int numOfDigits) {
			for (int i = 0; i < numOfDigits; i++) {
				if (!_isDigit(rawMsgStr[idx + i])) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Reads numOfDigits decimal digits as a number, so "065" gives 65. Callers run _checkRange
		/// first, since a non-digit would add -1.
		/// </summary>
		private int _getNumFromRawMsg(int idx, int numOfDigits) {
			int value = 0;
			for (int i = 0; i < numOfDigits; i++) {
				value *= 10;
				value += _charToDigit(rawMsgStr[idx + i]);
			}
			return value;
		}

		public FeatureSupport getFeatureSupport() {
			return this.featureSupport;
		}

		/// <summary>
		/// assignDataMessage reads these flags and writes the supplementary length into whichever
		/// object is current, so replace it before assigning data.
		/// </summary>
		public void setFeatureSupport(FeatureSupport featureSupport) {
			this.featureSupport = featureSupport;
		}

		public String getRawMsg() {
			return this.rawMsgStr;
		}

		public String getRawSMsg() {
			return this.rawSMsgStr;
		}

		public int[] getMsgValSeq() {
			return this.msgValSeq;
		}

		/// <summary>
		/// The message values with ENCODE_FNC1_VALUE where each "[FNC1]" stood, for the
		/// symbologies that carry FNC1 in their data.
		/// </summary>
		public int[] getMsgValSeqWithFNC1() {
			// k counts the markers already inserted, so i - k is how many original values have
			// been copied. A marker goes in when that count reaches the next recorded position.
			// For [65, 66, 67] with positions [2], the result is [65, 66, ENCODE_FNC1_VALUE, 67],
			// and two FNC1 at position 2 are inserted back to back.
			int[] seq = new int[msgValSeq.Length + fnc1Positions.Count];
			for (int i = 0, k = 0; i < seq.Length; i++) {
				if (k < fnc1Positions.Count && fnc1Positions[k] == i - k) {
					seq[i] = ENCODE_FNC1_VALUE;
					k++;
				} else {
					seq[i] = msgValSeq[i - k];
				}
			}
			return seq;
		}

		/// <summary>
		/// Lists each value followed by ", ", for example "65, 66, ".
		/// </summary>
		public String getMsgValSeqStr() {
			String retValStr = "";
			for (int i = 0; i < msgValSeq.Length; i++) {
				retValStr += msgValSeq[i] + ", ";
			}
			return retValStr;
		}

		/// <summary>
		/// src is read as prime values, then one marker, then getSupplementaryLen() supplementary
		/// values, and the marker is skipped. For example, length 15 with a supplementary length of
		/// 2 gives 12 prime values and takes the supplementary part from index 13. With no
		/// supplementary length, src is stored as is and the supplementary part is set to null.
		/// </summary>
		public void setValidMsgValSeq(int[] src) {
			int supplementaryMsgLen = this.featureSupport.getSupplementaryLen();
			if (supplementaryMsgLen <= 0) {
				this.validMsgValSeq = src;
				this.supplementaryMsgValSeq = null;
				return;
			}

			this.validMsgValSeq = new int[src.Length - supplementaryMsgLen - 1];
			this.supplementaryMsgValSeq = new int[supplementaryMsgLen];
			Array.Copy(src, 0, this.validMsgValSeq, 0, this.validMsgValSeq.Length);
			Array.Copy(src, this.validMsgValSeq.Length + 1, this.supplementaryMsgValSeq, 0, supplementaryMsgLen);
			return;
		}

		/// <summary>
		/// True selects the prime part; false gives the supplementary part, which may be null.
		/// </summary>
		public int[] getValidMsgValSeq(bool isPrime) {
			if (isPrime) {
				return this.validMsgValSeq;
			}
			return supplementaryMsgValSeq;
		}

		/// <summary>
		/// Keeps only the low 7 bits of each value, so anything above 127 changes; for example, 200
		/// &amp; 0x7F = 72, which is 'H'. A null part gives an empty string.
		/// </summary>
		public String getValidMsgString(bool isPrime) {
			int[] validMsgVal = getValidMsgValSeq(isPrime);
			String validMsgStr = "";
			if (validMsgVal != null) {
				for (int i = 0; i < validMsgVal.Length; i++) {
					validMsgStr += (char) (validMsgVal[i] & 0x7F);
				}
			}
			return validMsgStr;
		}

		public CtrlFuncMgr getCtrlFuncMgr() {
			return this.ctrlFuncMgr;
		}
	}
}
