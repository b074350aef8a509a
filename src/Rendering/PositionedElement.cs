using System.Drawing;
using System.Drawing.Imaging;

namespace Rendering
{
	/// <summary>
	/// General B/S class which supports simple location functionality.
	/// </summary>
	internal abstract class PositionedElement : OnBarcode.Barcode.Inner.core.Rectangle
	{
		/// <summary>
		/// Color of element.
		/// </summary>
		public Color color;

		/// <summary>
		/// Constructs a new instance of PositionedElement.
		/// </summary>
		public PositionedElement() : base(0, 0, 0, 0)
		{
            // White is the color unless one is passed in; the positional constructor also uses
            // white.
            color = Color.White;
		}

        /// <summary>
		/// Constructs a new instance of PositionedElement.
		/// </summary>
		/// <param name="color">Backgroud color.</param>
		public PositionedElement(Color color) : base(0, 0, 0, 0)
		{
            this.color = color;
		}

		/// <summary>
		/// Constructs a new instance of PositionedElement.
		/// </summary>
		/// <param name="x">X coordinate value.</param>
		/// <param name="y">Y coordinate value.</param>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		public PositionedElement(int x, int y, int width, int height) : base(x, y, width, height)
		{
            color = Color.White;
		}
	}
}
