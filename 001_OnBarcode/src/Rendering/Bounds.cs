using System.Drawing.Imaging;

namespace Rendering
{
	/// <summary>
	/// General B/S class which supports simple location functionality.
	/// </summary>
	internal class Bounds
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
		public Bounds()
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
		public Bounds(int x, int y, int width, int height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}
}
