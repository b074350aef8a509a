/*
 * Fills one rectangle in its color, offset by the caller's origin, so one bar can be drawn
 * anywhere.
 */
namespace OnBarcode.Barcode.Inner.core
{
	public class PaintableBar : PaintableRect
	{
		public AbstractBar abstractBar;

		public PaintableBar() {
			abstractBar = null;
		}

		public void paint(System.Drawing.Graphics graphics, int x, int y){
			// The brush is disposed after each fill.
			using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(color))
			{
				graphics.FillRectangle(brush,
					x + this.x,
					y + this.y,
					width,
					height);
			}
		}
	}
}
