using System.Drawing.Imaging;

namespace OnBarcode.Barcode.Inner.core
{
	/// <summary>
	/// General B/S class which supports simple location functionality.
	/// </summary>
	public class Rectangle
	{
		/// <summary>
		/// X coordinate of element.
		/// </summary>
		public int x;

		/// <summary>
		/// Y coordinate of element.
		/// </summary>
		public int y;
        
		/// <summary>
		/// Width.
		/// </summary>
		public int width;
        
		/// <summary>
		/// Height.
		/// </summary>
		public int height;

		/// <summary>
		/// Constructs a new instance of Bounds.
		/// </summary>
		public Rectangle()
		{
			// Fields are public and unchecked, so a negative width or height is kept as given.
			x = 0;
			y = 0;
			width = 0;
			height = 0;
		}

		/// <summary>
		/// Constructs a new instance of Bounds.
		/// </summary>
		/// <param name="x">X coordinate value.</param>
		/// <param name="y">Y coordinate value.</param>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		public Rectangle(int x, int y, int width, int height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	
		/// <summary>X coordinate, as System.Drawing.Rectangle names it.</summary>
		public int X { get { return x; } }

		/// <summary>Y coordinate, as System.Drawing.Rectangle names it.</summary>
		public int Y { get { return y; } }

		/// <summary>Width, as System.Drawing.Rectangle names it.</summary>
		public int Width { get { return width; } }

		/// <summary>Height, as System.Drawing.Rectangle names it.</summary>
		public int Height { get { return height; } }
	}
}
