/*
 * Stores a type code, a value and a position as mutable integers behind get/set pairs; the
 * parameterless constructor starts all three at zero, and the other sets them in one call.
 */
namespace Elements
{
	internal class BarElement
	{
		private int elementType;

		private int elementValue;

		private int position;

		public BarElement()
		{
			elementType = 0;
			elementValue = 0;
			position = 0;
		}

		public BarElement(int type, int value, int pos)
		{
			elementType = type;
			elementValue = value;
			position = pos;
		}

		public int getType()
		{
			return elementType;
		}

		public void setType(int type)
		{
			elementType = type;
		}

		public int getValue()
		{
			return elementValue;
		}

		public void setValue(int value)
		{
			elementValue = value;
		}

		public int getPos()
		{
			return position;
		}

		public void setPos(int pos)
		{
			position = pos;
		}
	}
}
