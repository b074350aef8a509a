/*
 * Adds a public fill color to a rectangle base; it defaults to white unless the color constructor
 * supplies one.
 */
using System.Drawing;

namespace OnBarcode.Barcode.Inner.core
{
	public abstract class PaintableRect: Rectangle
	{
		public Color color;

		public PaintableRect() : base(0, 0, 0, 0) 
		{
			color = Color.White; 
		}

		public PaintableRect(Color color) : base(0, 0, 0, 0)
		{
			this.color = color;
		}

		public PaintableRect(int x, int y, int width, int height) : base(x, y , width, height)
		{
			color = Color.White; 
		}
	}
}
