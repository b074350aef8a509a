/*
 * Converts between request text and the values the barcode web streams set. Each parse method
 * returns the supplied default when the text is null or cannot be read. That way callers get a
 * usable value instead of an exception. The convert methods go the other way: convertImageFormat
 * writes names that parseImageFormat reads back for all five formats, and convertFont writes the
 * name|size|style form parseFont splits.
 */
namespace OnBarcode.Barcode.ASPNET
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;

    /// <summary>
    /// A collection of utilities for OnBarcode library.
    /// </summary>
    public class WebUtils
    {
        /// <summary>
        /// Converts string boolean to <code>bool</code> object. 
        /// </summary>
        public static bool parseBool(string value, bool defaultValue)
        {
            // Null means the parameter was absent, so the caller's default is used.
            if (value == null)
            {
                return defaultValue;
            }

            // Comparison is on the lowercased text. "T", "True" and "TRUE" give true, while "1",
            // "yes" or text with spaces fall through to the default.
            if (value.ToLower().Equals("t") || value.ToLower().Equals("true"))
            {
                return true;
            }
            else if (value.ToLower().Equals("f") || value.ToLower().Equals("false"))
            {
                return false;
            }

            return defaultValue;
        }

        /// <summary>
        /// Converts string to <code>Color</code> object. Color string is in format: "RGB".
        /// </summary>
        public static Color parseColor(string value, Color defaultValue)
        {
            // Null returns the caller's default unchanged.
            if (value == null)
            {
                return defaultValue;
            }

            try
            {
                // '#' is prepended, so "FF0000" becomes "#FF0000" (red). Any exception from
                // ColorTranslator for text it cannot read is caught below, and the default is
                // returned.
                return ColorTranslator.FromHtml("#" + value);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Converts string to <code>float</code> value.
        /// </summary>
        public static float parseFloat(string value, float defaultValue)
        {
            if (value == null)
            {
                return defaultValue;
            }

            try
            {
                // Uses the current culture's number format. Malformed or empty text throws and
                // returns defaultValue.
                return float.Parse(value);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Converts string to <code>int</code> value.
        /// </summary>
        public static int parseInt(string value, int defaultValue)
        {
            if (value == null)
            {
                return defaultValue;
            }

            try
            {
                // Text outside int range, such as "3000000000", or with a fraction, such as "2.5",
                // throws and returns defaultValue.
                return int.Parse(value);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }
        
        /// <summary>
        /// Converts <code>ImageFormat</code> to string value accepted in HTTP image stream request.
        /// </summary>
        public static string convertImageFormat(ImageFormat format)
        {
            // Any format other than Gif, Jpeg, Bmp or Tiff is written as "png".
            if (format == ImageFormat.Gif)
            {
                return "gif";
            }
            else if (format == ImageFormat.Jpeg)
            {
                // Jpeg is written as "jpg" and Tiff as "tif". parseImageFormat accepts both short
                // and long spellings.
                return "jpg";
            }
            else if (format == ImageFormat.Bmp)
            {
                return "bmp";
            }
            else if (format == ImageFormat.Tiff)
            {
                return "tif";
            }

            return "png";
        }

        /// <summary>
        /// Converts string value in HTTP image stream request to <code>ImageFormat</code> object. 
        /// </summary>
        public static ImageFormat parseImageFormat(string value, ImageFormat defaultValue)
        {
            if (value == null)
            {
                return defaultValue;
            }

            // Matching is on the lowercased text. Names outside the listed spellings, such as
            // "jpe", return defaultValue.
            if (value.ToLower().Equals("gif"))
            {
                return ImageFormat.Gif;
            }
            else if (value.ToLower().Equals("jpg") || value.ToLower().Equals("jpeg")) 
            {
                return ImageFormat.Jpeg;
            }
            else if (value.ToLower().Equals("png")) 
            {
                return ImageFormat.Png;
            }
            else if (value.ToLower().Equals("bmp"))
            {
                return ImageFormat.Bmp;
            }
            else if (value.ToLower().Equals("tif") || value.ToLower().Equals("tiff"))
            {
                return ImageFormat.Tiff;
            }

            return defaultValue;
        }

        /// <summary>
        /// Converts <code>Font</code> to string value accepted in HTTP image stream request.
        /// </summary>
        public static string convertFont(Font value)
        {
            // Produces name|size|style, for example "Arial|12|regular". A combined style such as
            // bold italic becomes "bold, italic", which parseFont does not recognise and reads as
            // Regular.
            return value.Name + "|" + value.Size + "|" + value.Style.ToString().ToLower();
        }
        
        /// <summary>
        /// Converts string value in HTTP image stream request to <code>Font</code> object. 
        /// </summary>
        public static Font parseFont(string value, Font defaultValue)
        {
            if (value == null)
            {
                return defaultValue;
            }

            // Exactly three tokens are required. A name containing '|' yields more tokens and
            // returns defaultValue.
            String[] tokens = value.Split('|');

            if (tokens.Length != 3)
            {
                return defaultValue;
            }

            Font font;
            try
            {
                // Regular is kept when the style word matches none of the five below, so an
                // unknown style still builds a font.
                FontStyle style = FontStyle.Regular;

                if (tokens[2].ToLower().Equals("regular"))
                {
                    style = FontStyle.Regular;
                }
                else if (tokens[2].ToLower().Equals("bold"))
                {
                    style = FontStyle.Bold;
                }
                else if (tokens[2].ToLower().Equals("italic"))
                {
                    style = FontStyle.Italic;
                }
                else if (tokens[2].ToLower().Equals("underline"))
                {
                    style = FontStyle.Underline;
                }
                else if (tokens[2].ToLower().Equals("strikeout"))
                {
                    style = FontStyle.Strikeout;
                }

                // If float.Parse rejects the size or the Font constructor throws, control goes to
                // the catch and defaultValue is returned.
                font = new Font(tokens[0], float.Parse(tokens[1]), style); // force to let it throw exception
            }
            catch (Exception)
            {
                font = defaultValue;
            }

            return font;
        }
    }
}
