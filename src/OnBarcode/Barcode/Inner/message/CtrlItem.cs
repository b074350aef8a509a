/*
 * Holds one control item as three plain integers, a type, a value and a position, which its
 * setters change without any checks. The no-argument constructor sets all three to zero.
 */
namespace OnBarcode.Barcode.Inner.message
{
	public class CtrlItem
	{
		private const int MIN_VALUE = 0;

		private const int MAX_VALUE = 999999;

		private int type;

		private int value;

		private int pos;

		public CtrlItem()
		{
			type = 0;
			value = 0;
			pos = 0;
		}

		public CtrlItem(int type, int value, int pos)
		{
			this.type = type;
			this.value = value;
			this.pos = pos;  
		}

		public int getType()
		{
			return type;
		}

		public void setType(int type)
		{
			this.type = type;
		}

		public int getValue()
		{
			return value;
		}

		public void setValue(int value)
		{
			this.value = value;
		}

		public int getPos()
		{
			return pos;
		}

		public void setPos(int pos)
		{
			this.pos = pos;
		}
	}
}
