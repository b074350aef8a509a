/*
 * Base class for the barcode specifications. It holds default proportions and per-feature support
 * levels, and runs the common checks on a UserInput. verify checks the raw message values one by
 * one. validate asks the subclass's validate(int[]) for the accepted sequence and stores it back
 * through setValidMsgValSeq, while codeword conversion, checksums, bar translation and HRI text
 * are left to subclasses. The validateChecksum, validateQuietZone, validateBearerBar and
 * validateHRI methods merge a user's choice with the spec's support level. The indexed translate
 * and convertToHRI overloads pick a concrete upcean type by runtime type tests.
 */
using OnBarcode.Barcode.Inner.core;
using OnBarcode.Barcode.Inner.message;
using OnBarcode.Barcode.Inner.spec.upcean;

namespace OnBarcode.Barcode.Inner.spec {
	public abstract class BasicSpec {
		/// <summary>
		/// Support levels for the feature fields. With UNSPECIFIED or OPTIONAL, the validate
		/// methods keep the user's choice; UNSUPPORTED and REQUIRED override it.
		/// </summary>
		protected static int FEATURE_UNSPECIFIED = -1;
		protected static int FEATURE_UNSUPPORTED = 0;
		protected static int FEATURE_OPTIONAL = 1;
		protected static int FEATURE_REQUIRED = 2;
		protected int type;
		protected float heightWidthRatio;
		protected float wideNarrowRatio;
		protected float intervalWidthRatio;
		protected float ascenderFullRatio;
		protected float descenderFullRatio;
		protected float trackFullRatio;
		protected float supplementaryPrimeRatio;
		protected bool typeTwoWidth;
		protected bool typeContinuous;
		protected bool typeSingleColor;
		protected bool typeSingleHeight;
		protected bool typeWithAddOn;
		protected bool showCheckSumChar;
		protected int textMarginInPixel;
		protected bool showStartStopInText;
		protected int featureChecksum;
		protected int featureQuietZone;
		protected int featureBearerBar;
		protected int featureHRI;
		/// <summary>
		/// Defaults that validateQuietZone and validateBearerBar substitute for the user's value.
		/// </summary>
		protected int quietZoneType;
		protected int bearerBarType;
		protected int defaultBarWidth;
		protected int defaultBarHeight;

		/// <summary>
		/// Every feature starts unspecified, so user choices pass through. There is no quiet zone
		/// or bearer bar, the ascender and descender ratios are 0.4, the wide/narrow ratio is 2,
		/// and the bar is 1 wide and 60 high.
		/// </summary>
		public BasicSpec() {
			this.type = FEATURE_UNSPECIFIED;
			this.heightWidthRatio = 0;
			this.wideNarrowRatio = 2;
			this.intervalWidthRatio = 1;
			this.ascenderFullRatio = 0.4f;
			this.descenderFullRatio = 0.4f;
			this.trackFullRatio = 1;
			this.supplementaryPrimeRatio = 1;
			this.typeTwoWidth = true;
			this.typeContinuous = true;
			this.typeSingleColor = false;
			this.typeSingleHeight = true;
			this.typeWithAddOn = false;
			this.showCheckSumChar = true;
			this.textMarginInPixel = 0;
			this.showStartStopInText = true;
			this.featureChecksum = FEATURE_UNSPECIFIED;
			this.featureQuietZone = FEATURE_UNSPECIFIED;
			this.featureBearerBar = FEATURE_UNSPECIFIED;
			this.featureHRI = FEATURE_UNSPECIFIED;
			this.quietZoneType = IBarcode.QUIETZONE_NONE;
			this.bearerBarType = IBarcode.BEARERBAR_NONE;
			this.defaultBarWidth = 1;
			this.defaultBarHeight = 60;
		}

		public int getDefaultBarWidth() {
			return defaultBarWidth;
		}

		public int getDefaultBarHeight() {
			return defaultBarHeight;
		}

		public bool isTypeTwoWidth() {
			return typeTwoWidth;
		}

		public bool isTypeContinuous() {
			return typeContinuous;
		}

		public bool isTypeSingleColor() {
			return typeSingleColor;
		}

		public bool isTypeSingleHeight() {
			return typeSingleHeight;
		}

		public bool isTypeWithAddOn() {
			return typeWithAddOn;
		}

		/// <summary>
		/// Reads the unvalidated sequence, so assignDataMessage must have run, and null or empty
		/// input gives ERR_INVALID_DATA_LENGTH. Each value must pass the subclass's validate(int)
		/// or be a function value. The first value that fails returns ERR_UNACCEPTABLE_CHARACTER.
		/// </summary>
		public int verify(UserInput userInput) {
			int[] msgValSeq = userInput.getMsgValSeq();
			if (msgValSeq == null || msgValSeq.Length == 0) {
				return IBarcode.ERR_INVALID_DATA_LENGTH;
			}

			for (int i = 0; i < msgValSeq.Length; i++) {
				if (!this.validate(msgValSeq[i]) && !this.isFunctionValue(msgValSeq[i])) {
					return IBarcode.ERR_UNACCEPTABLE_CHARACTER;
				}
			}
			return IBarcode.ERR_NONE;
		}

		/// <summary>
		/// Every UserInput ENCODE_ constant is at or above the base, so control values never fail
		/// verify.
		/// </summary>
		private bool isFunctionValue(int charVal) {
			return charVal >= UserInput.ENCODE_FUNCTION_VALUE_BASE;
		}

		protected abstract bool validate(int aCharVal);

		/// <summary>
		/// Unlike verify, this lets the subclass filter or reshape the sequence. A null or empty
		/// result gives ERR_INVALID_DATA_INPUT and stores nothing. Otherwise setValidMsgValSeq
		/// splits off the supplementary part, so the result must still end with the marker and the
		/// supplementary values when the input has them.
		/// </summary>
		public int validate(UserInput userInput) {
			int[] validMsgSeq = this.validate(userInput.getMsgValSeq());
			if (validMsgSeq == null || validMsgSeq.Length == 0) {
				return IBarcode.ERR_INVALID_DATA_INPUT;
			}

			userInput.setValidMsgValSeq(validMsgSeq);
			return IBarcode.ERR_NONE;
		}

		public abstract int[] validate(int[] srcValSeq);

		/// <summary>
		/// REQUIRED forces true and UNSUPPORTED forces false, while OPTIONAL and UNSPECIFIED return
		/// the caller's value.
		/// </summary>
		public bool validateChecksum(bool userDefined) {
			if (this.featureChecksum == FEATURE_REQUIRED) {
				return true;
			} else if (this.featureChecksum == FEATURE_UNSUPPORTED) {
				return false;
			} else {
				return userDefined;
			}
		}

		/// <summary>
		/// UNSUPPORTED always gives 0. Otherwise -1 is replaced by quietZoneType, and under
		/// REQUIRED a 0 is replaced too. So REQUIRED with 0 returns quietZoneType, while OPTIONAL
		/// with 0 returns 0.
		/// </summary>
		public int validateQuietZone(int userDefined) {
			if (this.featureQuietZone == FEATURE_UNSUPPORTED) {
				return 0;
			} else if (this.featureQuietZone == FEATURE_REQUIRED) {
				if (userDefined == 0 || userDefined == -1) {
					return quietZoneType;
				} else {
					return userDefined;
				}
			} else {
				if (userDefined == -1) {
					return quietZoneType;
				}
				return userDefined;
			}
		}

		/// <summary>
		/// Follows the same rules as validateQuietZone, with bearerBarType as the default.
		/// </summary>
		public int validateBearerBar(int userDefined) {
			if (featureBearerBar == FEATURE_UNSUPPORTED) {
				return 0;
			} else if (featureBearerBar == FEATURE_REQUIRED) {
				if (userDefined == 0 || userDefined == -1) {
					return bearerBarType;
				} else {
					return userDefined;
				}
			} else {
				if (userDefined == -1) {
					return bearerBarType;
				}
				return userDefined;
			}
		}

		/// <summary>
		/// Follows the same rule as validateChecksum.
		/// </summary>
		public bool validateHRI(bool userDefined) {
			if (featureHRI == FEATURE_REQUIRED) {
				return true;
			} else if (featureHRI == FEATURE_UNSUPPORTED) {
				return false;
			} else {
				return userDefined;
			}
		}

		public abstract int[] convertCodeword(UserInput userInput);

		public abstract int[] appendCheckSum(int[] codewordSeq);

		public abstract AbstractBar[] translate(int[] codewordSeq);

		/// <summary>
		/// Returns null unless a subclass overrides it.
		/// </summary>
		public virtual AbstractBar[][] translate2D(int[] codewordSeq) {
			return null;
		}

		/// <summary>
		/// The tests run in the listed order, and the first type this instance is wins. The
		/// instance is cast to that type and translate(codewordSeq, index) is called through it. If
		/// one listed type derives from another, the earlier test decides, and any unlisted
		/// subclass gets null.
		/// </summary>
		public AbstractBar[] translate(int[] codewordSeq, int index) {
			if (this is Barcode13) {
				return ((Barcode13) this).translate(codewordSeq, index);
			} else if (this is Barcode13_2) {
				return ((Barcode13_2) this).translate(codewordSeq, index);
			} else if (this is Barcode2_2) {
				return ((Barcode2_2) this).translate(codewordSeq, index);
			} else if (this is Barcode2) {
				return ((Barcode2) this).translate(codewordSeq, index);
			} else if (this is Barcode2_5) {
				return ((Barcode2_5) this).translate(codewordSeq, index);
			} else if (this is Barcode5) {
				return ((Barcode5) this).translate(codewordSeq, index);
			} else if (this is Barcode5_2) {
				return ((Barcode5_2) this).translate(codewordSeq, index);
			} else if (this is BarcodeUPCE) {
				return ((BarcodeUPCE) this).translate(codewordSeq, index);
			} else if (this is BarcodeUPCA) {
				return ((BarcodeUPCA) this).translate(codewordSeq, index);
			} else if (this is BarcodeUPCA_2) {
				return ((BarcodeUPCA_2) this).translate(codewordSeq, index);
			} else if (this is BarcodeUPCA_5) {
				return ((BarcodeUPCA_5) this).translate(codewordSeq, index);
			} else if (this is BarcodeUPCE_2) {
				return ((BarcodeUPCE_2) this).translate(codewordSeq, index);
			}
			return null;
		}

		/// <summary>
		/// Uses the same ordered dispatch as the indexed translate and returns null for unlisted
		/// types.
		/// </summary>
		public PaintableText[] convertToHRI(int[]msgSeqVal, bool hasChecksum, int index) {
			if (this is Barcode13) {
				return ((Barcode13) this).convertToHRI(msgSeqVal, hasChecksum, index);
			} else if (this is Barcode13_2) {
				return ((Barcode13_2) this).convertToHRI(msgSeqVal, hasChecksum, index);
			} else if (this is Barcode2_2) {
				return ((Barcode2_2) this).convertToHRI(msgSeqVal, hasChecksum, index);
			} else if (this is Barcode2) {
				return ((Barcode2) this).convertToHRI(msgSeqVal, hasChecksum, index);
			} else if (this is Barcode2_5) {
				return ((Barcode2_5) this).convertToHRI(msgSeqVal, hasChecksum, index);
			} else if (this is Barcode5) {
				return ((Barcode5) this).convertToHRI(msgSeqVal, hasChecksum, index);
			} else if (this is Barcode5_2) {
				return ((Barcode5_2) this).convertToHRI(msgSeqVal, hasChecksum, index);
			} else if (this is BarcodeUPCE) {
				return ((BarcodeUPCE) this).convertToHRI(msgSeqVal, hasChecksum, index);
			} else if (this is BarcodeUPCA) {
				return ((BarcodeUPCA) this).convertToHRI(msgSeqVal, hasChecksum, index);
			} else if (this is BarcodeUPCA_2) {
				return ((BarcodeUPCA_2) this).convertToHRI(msgSeqVal, hasChecksum, index);
			} else if (this is BarcodeUPCA_5) {
				return ((BarcodeUPCA_5) this).convertToHRI(msgSeqVal, hasChecksum, index);
			} else if (this is BarcodeUPCE_2) {
				return ((BarcodeUPCE_2) this).convertToHRI(msgSeqVal, hasChecksum, index);
			}
			return null;
		}

		public abstract PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum);

		public int getType() {
			return this.type;
		}

		public void setType(int type) {
			this.type = type;
		}

		public float getHeightWidthRatio() {
			return this.heightWidthRatio;
		}

		public void setHeightWidthRatio(float heightWidthRatio) {
			this.heightWidthRatio = heightWidthRatio;
		}

		public float getWideNarrowRatio() {
			return this.wideNarrowRatio;
		}

		/// <summary>
		/// Accepts 2.0 through 3.0 inclusive; anything else, for example 3.5, resets to 2.0.
		/// </summary>
		public void setWideNarrowRatio(float wideNarrowRatio) {
			if (wideNarrowRatio >= 2.0f && wideNarrowRatio <= 3.0f) {
				this.wideNarrowRatio = wideNarrowRatio;
			} else {
				this.wideNarrowRatio = 2.0f;
			}
		}

		public float getIntervalWidthRatio() {
			return this.intervalWidthRatio;
		}

		/// <summary>
		/// Accepts values strictly between 1.0 and 5.3; anything else, including 5.3 itself,
		/// becomes 1.0.
		/// </summary>
		public void setIntervalWidthRatio(float intervalWidthRatio) {
			if (1.0f < intervalWidthRatio && intervalWidthRatio < 5.3f) {
				this.intervalWidthRatio = intervalWidthRatio;
			} else {
				this.intervalWidthRatio = 1.0f;
			}
		}

		public float getAscenderFullRatio() {
			return this.ascenderFullRatio;
		}

		/// <summary>
		/// Stores the value with no range check, unlike setDescenderFullRatio.
		/// </summary>
		public void setAscenderFullRatio(float ascenderFullRatio) {
			this.ascenderFullRatio = ascenderFullRatio;
		}

		public float getDescenderFullRatio() {
			return this.descenderFullRatio;
		}

		/// <summary>
		/// Accepts values strictly between 0 and 1; anything else becomes 0.4, the constructor
		/// default.
		/// </summary>
		public void setDescenderFullRatio(float descenderFullRatio) {
			if (0 < descenderFullRatio && descenderFullRatio < 1) {
				this.descenderFullRatio = descenderFullRatio;
			} else {
				this.descenderFullRatio = 0.4f;
			}
		}

		public float getTrackFullRatio() {
			return this.trackFullRatio;
		}

		public void setTrackFullRatio(float trackFullRatio) {
			this.trackFullRatio = trackFullRatio;
		}

		public float getSupplementaryPrimeRatio() {
			return this.supplementaryPrimeRatio;
		}

		/// <summary>
		/// Accepts values strictly between 0 and 1; anything else becomes 0.8. The constructor's
		/// default of 1 therefore can't be restored through this setter.
		/// </summary>
		public void setSupplementaryPrimeRatio(float supplementaryPrimeRatio) {
			if (0 < supplementaryPrimeRatio && supplementaryPrimeRatio < 1) {
				this.supplementaryPrimeRatio = supplementaryPrimeRatio;
			} else {
				this.supplementaryPrimeRatio = 0.8f;
			}
		}

		public void setTextMarginInPixel(int textMarginInPixel) {
			this.textMarginInPixel = textMarginInPixel;
		}

		public void setShowStartStopInText(bool showStartStopInText) {
			this.showStartStopInText = showStartStopInText;
		}

		public void setShowCheckSumChar(bool showCheckSumChar) {
			this.showCheckSumChar = showCheckSumChar;
		}
	}
}
