/*
 * Models one element of a rendered barcode: a bar or space, an optional extended kind with its
 * height ratio, a width in modules and an interval flag. A new instance is a bar of width 1 and
 * height ratio 1, with no extended kind and the interval flag off.
 */
namespace OnBarcode.Barcode.Inner.core {
	public class AbstractBar {
		/// <summary>
		/// type holds TYPE_BAR or TYPE_SPACE and typeEx one of the TYPEEX_ values; their setters
		/// store any int without checking it.
		/// </summary>
		public const int TYPE_BAR = 0;
		public const int TYPE_SPACE = 1;

		public const int TYPEEX_NONE = 0;
		public const int TYPEEX_FULL = 1;
		public const int TYPEEX_TRACKER = 2;
		public const int TYPEEX_ASCENDER = 3;
		public const int TYPEEX_DESCENDER = 4;

		private int type;
		private int typeEx;
		private float moduleWidth;
		private float heightRatio;
		private bool interval;

		public AbstractBar() {
			this.type = TYPE_BAR;
			this.typeEx = TYPEEX_NONE;
			this.moduleWidth = 1;
			this.heightRatio = 1;
			this.interval = false;
		}

		/// <summary>
		/// setAscender, setDescender and setTracker set the extended kind and its height ratio in
		/// one call, while setTypeEx and setHeightRatio change them separately.
		/// </summary>
		public void setAscender(float ratio) {
			this.typeEx = TYPEEX_ASCENDER;
			this.heightRatio = ratio;
		}

		public void setDescender(float ratio) {
			this.typeEx = TYPEEX_DESCENDER;
			this.heightRatio = ratio;
		}

		public void setTracker(float ratio) {
			this.typeEx = TYPEEX_TRACKER;
			this.heightRatio = ratio;
		}

		public int getType() {
			return this.type;
		}

		public void setType(int type) {
			this.type = type;
		}

		public int getTypeEx() {
			return this.typeEx;
		}

		public void setTypeEx(int typeEx) {
			this.typeEx = typeEx;
		}

		public float getModuleWidth() {
			return this.moduleWidth;
		}

		public float getHeightRatio() {
			return this.heightRatio;
		}

		public void setHeightRatio(float heightRatio) {
			this.heightRatio = heightRatio;
		}

		public void setModuleWidth(float moduleWidth) {
			this.moduleWidth = moduleWidth;
		}

		public bool isInterval() {
			return this.interval;
		}

		public void setInterval(bool interval) {
			this.interval = interval;
		}
	}
}
