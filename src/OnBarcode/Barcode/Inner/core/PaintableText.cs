using System;
using System.Drawing;
using System.Drawing.Imaging;


namespace OnBarcode.Barcode.Inner.core
{
    ///<summary>
    /// Paintable text (HRI) of a barcode, placed relative to a range of the parent symbol's bars
    /// and painted with the given font.
    ///</summary>
    public class PaintableText : PaintableRect
    {
        public static int TEXT_POSITION_TOPLEFT = 1;
        public static int TEXT_POSITION_TOPCENTER = 2;
        public static int TEXT_POSITION_TOPRIGHT = 3;
        public static int TEXT_POSITION_LEFT = 4;
        public static int TEXT_POSITION_INSIDE = 5;
        public static int TEXT_POSITION_RIGHT = 6;
        public static int TEXT_POSITION_BOTTOMLEFT = 7;
        public static int TEXT_POSITION_BOTTOMCENTER = 8;
        public static int TEXT_POSITION_BOTTOMRIGHT = 9;
        /// <summary>
        /// Alignment values are multiples of 16 so they stay clear of the position codes 1-9.
        /// </summary>
        public static int TEXT_ALIGNMENT_CENTER = 16;
        public static int TEXT_ALIGNMENT_LEFT = 32;
        public static int TEXT_ALIGNMENT_RIGHT = 48;

        public PaintableBar[] parentSymbol;
        public string textStr;
        public int startBarId;
        public int stopBarId;

        public int position;
        public int alignment;
        public int distanceX;
        public int distanceY;
        /// <summary>
        /// Kind of text: 1 is the minor (top) text, painted in the top text font and colour.
        /// </summary>
        public int textType;

        ///<summary>
        /// default constructor
        ///</summary>
        public PaintableText() : base(Color.Black)
        {
            parentSymbol = null;
            textStr = "";
            // -1 marks an unset range; updateLocation then spans every bar of parentSymbol.
            startBarId = -1;
            stopBarId = -1;
            position = TEXT_POSITION_BOTTOMCENTER;
            alignment = TEXT_ALIGNMENT_CENTER;
            distanceX = 5;
            distanceY = 5;
        }

        /// <summary>
        /// Same defaults as the parameterless constructor, with the bars to place against supplied
        /// up front.
        /// </summary>
        public PaintableText(PaintableBar[] parentBarcode) : base(Color.Black)
        {
            parentSymbol = parentBarcode;
            textStr = "";
            startBarId = -1;
            stopBarId = -1;
            position = TEXT_POSITION_BOTTOMCENTER;
            alignment = TEXT_ALIGNMENT_CENTER;
            distanceX = 5;
            distanceY = 5;
        }

        ///<summary>
        /// Computes the text location from the start/stop bars of the parent symbol.
        ///</summary>
        public void updateLocation()
        {
            if (parentSymbol == null)
            {
                return;
            }
            // If either end is unset both are reset, so a set start with an unset stop does not
            // survive.
            if ((startBarId == -1) || (stopBarId == -1))
            {
                startBarId = 0;
                stopBarId = parentSymbol.Length - 1;
            }
            int maxH = 0;
            // Inclusive range; both ids must be valid indexes of parentSymbol.
            for (int i = startBarId; i <= stopBarId; i++)
            {
                maxH = Math.Max(parentSymbol[i].height, maxH);
            }
            //find location
            Rectangle r = new Rectangle(parentSymbol[startBarId].x, parentSymbol[startBarId].y,
                                        (parentSymbol[stopBarId].x - parentSymbol[startBarId].x) +
                                        (parentSymbol[stopBarId].width), maxH);

            // Only TOPCENTER and the three BOTTOM positions with centre alignment move the text;
            // any other combination leaves x and y unchanged.
            if (position == TEXT_POSITION_BOTTOMCENTER)
            {
                if (alignment == TEXT_ALIGNMENT_CENTER)
                {
                    x = r.X + ((r.Width - width) / 2);
                    y = r.Y + r.Height + distanceY;
                }
            }
            else if (position == TEXT_POSITION_BOTTOMLEFT)
            {
                if (alignment == TEXT_ALIGNMENT_CENTER)
                {
                    x = r.X - width - distanceX;
                    y = r.Y + r.Height + distanceY;
                }
            }
            else if (position == TEXT_POSITION_BOTTOMRIGHT)
            {
                if (alignment == TEXT_ALIGNMENT_CENTER)
                {
                    x = r.X + r.Width + distanceX;
                    y = r.Y + r.Height + distanceY;
                }
            }
            else if (position == TEXT_POSITION_TOPCENTER)
            {
                if (alignment == TEXT_ALIGNMENT_CENTER)
                {
                    x = r.X + ((r.Width - width) / 2);
                    // Top placement subtracts this text's own height, so height must be set before
                    // this call.
                    y = r.Y - height - distanceY;
                }
            }
        }

        public new void paint(Graphics graphics, int x, int y, Font font)
        {
            //the only problem here is that how to calculate the width/height for DataMatrix and 
            //QRCode, we put 0 here for that case. since the method to calculate barcode height
            //doesnot support Font
            int hriY = 0;
            using (SolidBrush brush = new SolidBrush(color))
            {
                // x and y are offsets added to this text's own location.
                graphics.DrawString(textStr, font, brush, (this.x + x), (this.y + y + hriY));
            }
        }
    }
}
