using System.Drawing;

namespace Rendering
{
    internal class QuietZone : OnBarcode.Barcode.Inner.core.PaintableRect
    {
        /// <summary>
        /// Tell how much space is reserved for the white space bar before the barcode in within the SymbolBitmap
        /// </summary>
        public int leadingWidth;
        public int trailingWidth;
        public int topWidth;
        public int bottomWidth;

        public QuietZone()
            : base(Color.White)
        {
            this.leadingWidth = 0;
            this.trailingWidth = 0;
            this.topWidth = 0;
            this.bottomWidth = 0;
        }

        public void expand(int multiplierX, int multiplierY)
        {
            this.leadingWidth = this.leadingWidth * multiplierX;
            this.trailingWidth = this.trailingWidth * multiplierX;
            this.topWidth = this.topWidth * multiplierY;
            this.bottomWidth = this.bottomWidth * multiplierY;
        }
    }
}
