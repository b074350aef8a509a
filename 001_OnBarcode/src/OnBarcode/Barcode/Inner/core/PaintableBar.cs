namespace OnBarcode.Barcode.Inner.core
{
	public class PaintableBar : PaintableRect
	{
		public AbstractBar abstractBar;

		public PaintableBar() {
			abstractBar = null;
		}

		/// <summary>
		/// The bar's own offset is added to the given origin, and it is filled with its color.
		/// </summary>
		public void paint(System.Drawing.Graphics graphics, int x, int y){
			graphics.FillRectangle(new System.Drawing.SolidBrush(color),
				x + this.x,
				y + this.y,
				width,
				height);
		}
	}
}
