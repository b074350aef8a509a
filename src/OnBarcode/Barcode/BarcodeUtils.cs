/*
 * Converts sizes between pixels, centimetres and inches at a resolution given in dots per inch. It
 * uses 2.54 cm per inch and takes pixels per centimetre as dpi / 2.54. getSize picks a branch from
 * integer unit codes and hands pixel results to the getSizePixelfrom helpers. Those helpers
 * truncate toward zero and, when allow0 is false, raise results below 1 to 1.
 */
using System.Drawing.Imaging;
using System.Drawing.Text;
using OnBarcode.Barcode.Inner.core;
using OnBarcode.Barcode.Inner.images;
using OnBarcode.Barcode.Inner.message;
using OnBarcode.Barcode.Inner.spec;
namespace OnBarcode.Barcode
{
	public class BarcodeUtils
	{
		public static int UnitOfMeasure_Pixel = 0;
        public static int UnitOfMeasure_CM = 1;
        public static int UnitOfMeasure_Inch = 2;
        /// <summary>
        /// Truncates: 300 dpi gives 300 / 2.54 = 118.11, returned as 118, and the int
        /// convertPPC2DPI turns 118 back into 299, so the integer pair does not round-trip.
        /// </summary>
        public static int convertDPI2PPC(int dpi)
        {
            return (int)(dpi / 2.54);
        }

        public static float convertDPI2PPC(float dpi)
        {
            return dpi / 2.54F;
        }

        public static int convertPPC2DPI(int ppc)
        {
            return (int)(ppc * 2.54);
        }
        public static float convertPPC2DPI(float ppc)
        {
            return ppc * 2.54F;
        }

        /// <summary>
        /// Returns size unchanged when both codes match. Any from code other than CM or Inch is
        /// treated as pixels, and pixel input with any to code other than CM yields inches (size /
        /// resolution): 600 px at 300 dpi gives 2.
        /// </summary>
        public static float getSize(int from, int to, float size, int resolution, bool allow0)
        {
            if (from == to)
            {
                return size;
            }

            float result;
            if (from == UnitOfMeasure_CM)
            {
                if (to == UnitOfMeasure_Inch)
                {
                    result = size / 2.54F;
                }
                else
                {
                    result = getSizePixelfromCM(resolution, size, allow0);
                }
            }
            else if (from == UnitOfMeasure_Inch)
            {
                if (to == UnitOfMeasure_CM)
                {
                    result = size * 2.54F;
                }
                else
                {
                    result = getSizePixelfromInch(resolution, size, allow0);
                }
            }
            else
            {
                float dpc = convertDPI2PPC((float)resolution);
                if (to == UnitOfMeasure_CM)
                {
                    result = size / dpc;
                }
                else
                {
                    result = size / resolution;
                }
            }
            return result;
        }


        /// <summary>
        /// With allow0 false, any value below 1, negatives included, becomes 1; otherwise 0.4
        /// truncates to 0.
        /// </summary>
        public static int getSizePixelfromPixel(float pixel, bool allow0)
        {
            if (!allow0 && pixel < 1)
            {
                return 1;
            }
            return (int)pixel;
        }

        /// <summary>
        /// At 300 dpi, 0.5 cm gives 0.5 * 118.11 = 59.06, truncated to 59.
        /// </summary>
        public static int getSizePixelfromCM(int resolution, float sizeCM, bool allow0)
        {
            float dpc = convertDPI2PPC((float)resolution);
            int size = (int)(sizeCM * dpc);
            if (!allow0 && size < 1)
            {
                size = 1;
            }
            return size;
        }

        /// <summary>
        /// Goes through centimetres, so 1 inch at 300 dpi becomes 2.54 cm, then about 2.54 * 118.11
        /// = 300 pixels before truncation.
        /// </summary>
        public static int getSizePixelfromInch(int resolution, float sizeInch, bool allow0)
        {
            float sizeCm = (float)(2.54 * sizeInch);
            return getSizePixelfromCM(resolution, sizeCm, allow0);
        }

        public static float getSizeCM(int resolution, int sizePixel)
        {
            float dpc = convertDPI2PPC((float)resolution);
            return (float)(sizePixel * 1.0 / dpc);
        }

        public static float getSizeCMfromPixel(int resolution, int sizePixel)
        {
            float dpc = convertDPI2PPC((float)resolution);
            return sizePixel / dpc;
        }

        /// <summary>
        /// 300 px at 300 dpi gives 2.54 cm, then 1 inch.
        /// </summary>
        public static float geSizeInchfromPixel(int resolution, int sizePixel)
        {
            float sizeCM = getSizeCMfromPixel(resolution, sizePixel);
            return sizeCM / 2.54F;
        }
        /// <summary>
        /// Get the renderer's unit code of a unit of measure.
        /// </summary>
        public static int getIntUOM(UnitOfMeasure uom)
        {
            return (int)uom;
        }

        /// <summary>
        /// Get the renderer's rotation code of a rotation.
        /// </summary>
        public static int getIntRotate(Rotate rotate)
        {
            return (int)rotate;
        }

        /// <summary>
        /// Convert a size from one unit of measure to another.
        /// </summary>
        public static float getSize(UnitOfMeasure from, UnitOfMeasure to, float size, int resolution, bool allow0)
        {
            // The enum values are passed on as the integer codes, so the branches in the integer
            // getSize only match if UnitOfMeasure's numbers equal UnitOfMeasure_Pixel, _CM and
            // _Inch.
            return getSize(getIntUOM(from), getIntUOM(to), size, resolution, allow0);
        }
	}
}
