/*
 * Builds Data Matrix symbols in three stages that share the sizeMode field. convertCodeword
 * encodes the user input with DataMatrixEncoder in the selected dataMode. appendCheckSum may raise
 * sizeMode until the data fits, then pads the data and appends Reed-Solomon codewords. translate2D
 * draws every region border and the codeword bits into a grid of AbstractBar sized from sizeMode.
 * Because appendCheckSum can change sizeMode, it has to run before translate2D, or the grid will
 * not match the codeword count. The static tables are all indexed by the FORMAT_ constants, with
 * the 24 square sizes first and the 6 rectangular ones after them.
 */
using System;
using OnBarcode.Barcode.Inner.core;
using Barcode.Codewords;
namespace OnBarcode.Barcode.Inner.spec.datamatrix
{
	using UserInput = OnBarcode.Barcode.Inner.message.UserInput;
	/// <summary> This class generates DataMatrix symbols in 24 square and 6 rectangular
	/// sizes. The symbol size grows automatically when the encoded data does not fit
	/// into the selected size. Pad characters and Reed-Solomon error correction
	/// codewords are appended before the modules are laid out.
	/// </summary>
	public class SpecDataMatrix:BasicSpec
	{
		public const int MODE_AUTO = 0;
		public const int MODE_ASCII = 1;
		public const int MODE_C40 = 2;
		public const int MODE_TEXT = 3;
		public const int MODE_X12 = 4;
		public const int MODE_EDIFACT = 5;
		public const int MODE_BASE256 = 6;
		public const int MODE_CUSTOMER = 7;
		public const int FORMAT_10X10 = 0;
		public const int FORMAT_12X12 = 1;
		public const int FORMAT_14X14 = 2;
		public const int FORMAT_16X16 = 3;
		public const int FORMAT_18X18 = 4;
		public const int FORMAT_20X20 = 5;
		public const int FORMAT_22X22 = 6;
		public const int FORMAT_24X24 = 7;
		public const int FORMAT_26X26 = 8;
		public const int FORMAT_32X32 = 9;
		public const int FORMAT_36X36 = 10;
		public const int FORMAT_40X40 = 11;
		public const int FORMAT_44X44 = 12;
		public const int FORMAT_48X48 = 13;
		public const int FORMAT_52X52 = 14;
		public const int FORMAT_64X64 = 15;
		public const int FORMAT_72X72 = 16;
		public const int FORMAT_80X80 = 17;
		public const int FORMAT_88X88 = 18;
		public const int FORMAT_96X96 = 19;
		public const int FORMAT_104X104 = 20;
		public const int FORMAT_120X120 = 21;
		public const int FORMAT_132X132 = 22;
		public const int FORMAT_144X144 = 23;
		public const int FORMAT_8X18 = 24;
		public const int FORMAT_8X32 = 25;
		public const int FORMAT_12X26 = 26;
		public const int FORMAT_12X36 = 27;
		public const int FORMAT_16X36 = 28;
		public const int FORMAT_16X48 = 29;
		private static int MODULE_DARK = 1; //Value of a dark module
		private static int MODULE_LIGHT = 0; //Value of a light module
		
		/// <summary>Number of square symbol sizes; rectangular sizes follow them </summary>
		public static int NUM_OF_SQUR_SYMBOL = FORMAT_8X18;
		
		private static int MIN_REGION_SIZE = 6;
		
		/// <summary>
		/// Full symbol height and width for each FORMAT_ index, counting the two border rows and
		/// columns around every data region; filled by the static constructor.
		/// </summary>
		public static int[][] SYMBOL_SIZE;

		/// <summary>Size of the module placement matrix without alignment patterns </summary>
		private static int[][] MAPPING_SIZE;
		/// <summary>Size of single data region size </summary>
		public static int[][] DATA_REGION_SIZE;
		
		/// <summary>Number of data regions </summary>
		public static int[] NUM_OF_DATA_REGION = new int[]{1, 1, 1, 1, 1, 1, 1, 1, 1, 
		4, 4, 4, 4, 4, 4, 16, 16, 16, 16, 16, 16, 36, 36, 36, 1, 2, 1, 2, 2, 2};
		
		/// <summary>Number of interleaved error correction blocks </summary>
		private static int[] BLOCK_COUNT = new int[]{1, 1, 1, 1, 1, 
		1, 1, 1, 1, 1, 
		1, 1, 1, 1, 2, 
		2, 4, 4, 4, 4, 
		6, 6, 8, 10, 1, 
		1, 1, 1, 1, 1
		};
		
		/// <summary>Total number of codewords </summary>
		private static int[] TOTAL_CODEWORDS = new int[]{8, 12, 18, 24, 32, 
		40, 50, 60, 72, 98, 
		128, 162, 200, 242, 288, 
		392, 512, 648, 800, 968, 
		1152, 1458, 1800, 2178, 12, 
		21, 30, 40, 56, 77
		};
		
		/// <summary>Number of data codewords </summary>
		private static int[] DATA_CODEWORDS = new int[]{3, 5, 8, 12, 18, 
		22, 30, 36, 44, 62, 
		86, 114, 144, 174, 204, 
		280, 368, 456, 576, 696, 
		816, 1050, 1304, 1558, 5, 
		10, 16, 22, 32, 49
		};

		/// <summary>Number of error correction codewords </summary>
		private static int[] ERROR_CODEWORDS = new int[]{5, 7, 10, 
		12, 14, 
		18, 20, 24, 28, 36, 
		42, 48, 56, 68, 84, 
		112, 144, 192, 224, 272, 
		336, 408, 496, 620, 7, 
		11, 14, 18, 24, 28
		};
		
		/// <summary>
		/// sizeMode indexes every size table and may be raised by appendCheckSum; dataMode is
		/// handed to the encoder and picks the character check in validate.
		/// </summary>
		public int dataMode;
		public int sizeMode;
		public int eci;
		
		/// <summary>
		/// Defaults to ASCII mode and the smallest square size, 10x10, which appendCheckSum grows
		/// when the data is longer.
		/// </summary>
		public SpecDataMatrix():base()
		{
			type = IBarcode.DATAMATRIX;
			defaultBarWidth = 3;
			defaultBarHeight = 3;
			
			featureChecksum = BasicSpec.FEATURE_REQUIRED;
			featureQuietZone = BasicSpec.FEATURE_REQUIRED;
			featureBearerBar = BasicSpec.FEATURE_UNSUPPORTED;
			featureHRI = BasicSpec.FEATURE_UNSUPPORTED;
			
			quietZoneType = IBarcode.QUIETZONE_ROUND;
			bearerBarType = IBarcode.BEARERBAR_NONE;
			
			dataMode = MODE_ASCII;
			sizeMode = FORMAT_10X10;
			eci = IBarcode.ECI_DEFAULT;
		}
		
		/// <summary>
		/// ASCII, C40, Text, Base256 and any unlisted mode accept byte values 0 to 255.
		/// </summary>
		protected override bool  validate(int aCharVal)
		{
			switch (dataMode)
			{
				
				case MODE_ASCII:
					if (aCharVal < 0 || aCharVal > 255)
					{
						return false;
					}
					return true;

				case MODE_C40:
					if (aCharVal < 0 || aCharVal > 255)
					{
						return false;
					}
					return true;

				case MODE_TEXT:
					if (aCharVal < 0 || aCharVal > 255)
					{
						return false;
					}
					return true;
				
				// EDIFACT accepts only values 32 to 94.
				case MODE_EDIFACT:
					if (aCharVal < 32 || aCharVal > 94)
					{
						return false;
					}
					return true;
				
				// X12 accepts only digits, upper-case letters, CR, '*', '>' and space.
				case MODE_X12:
					if ((aCharVal >= '0' && aCharVal <= '9') || (aCharVal >= 'A' && aCharVal <= 'Z'))
					{
						return true;
					}
					switch (aCharVal)
					{
						
						case 13: 
						case '*': 
						case '>': 
						case ' ': 
							break;
						
						default: 
							return false;
						
					}
					return true;

				case MODE_BASE256:
					if (aCharVal < 0 || aCharVal > 255)
					{
						return false;
					}
					return true;

				default: 
					if (aCharVal < 0 || aCharVal > 255)
					{
						return false;
					}
					return true;
				
			}
		}
		
		/// <summary>
		/// Returns the same array without checking or copying it.
		/// </summary>
		public override int[] validate(int[] srcValSeq)
		{
			return srcValSeq;
		}
		
		/// <summary>
		/// An empty encoder result becomes null, which appendCheckSum then passes through.
		/// </summary>
		public override int[] convertCodeword(UserInput userInput)
		{
			DataMatrixEncoder encoder = new DataMatrixEncoder();
			encoder.sysMode = this.dataMode;
			
			encoder.processMessage(userInput);
			
			if (encoder.getLength() == 0)
			{
				return null;
			}
			return encoder.getValues();
		}
		
		/// <summary>
		/// The size only changes when the data holds more codewords than DATA_CODEWORDS[sizeMode];
		/// a larger chosen size, including a rectangular one, is kept as it is.
		/// </summary>
		public sealed override int[] appendCheckSum(int[] codewordSeq)
		{
			if (codewordSeq == null)
			{
				return null;
			}

			if (DATA_CODEWORDS[sizeMode] < codewordSeq.Length)
			{
				int i;
				// Searches square sizes from the smallest and never picks a rectangular one: 10
				// codewords with the 10x10 default stop at index 3 (12 data codewords, 16x16).
				// More than 1558 codewords fit no size, so the method returns null.
				for (i = 0; i < NUM_OF_SQUR_SYMBOL; i++)
				{
					if (codewordSeq.Length <= DATA_CODEWORDS[i])
					{
						break;
					}
				}
				if (i < NUM_OF_SQUR_SYMBOL)
				{
					sizeMode = i;
				}
				else
				{
					return null;
				}
			}
			
			// Pads to the size's data capacity first, because the error codewords are computed
			// over the full data block. ERROR_CODEWORDS are split over BLOCK_COUNT interleaved
			// blocks, so the result has TOTAL_CODEWORDS entries (for 10x10, 3 + 5 = 8).
			codewordSeq = DataMatrixErrorCorrection.addPadCharacter(codewordSeq, DATA_CODEWORDS[sizeMode]);
			codewordSeq = DataMatrixErrorCorrection.addErrorCodewords(codewordSeq, ERROR_CODEWORDS[sizeMode], BLOCK_COUNT[sizeMode]);
			return codewordSeq;
		}
		
		/// <summary>
		/// Returns no one-dimensional bar sequence; the layout comes from translate2D.
		/// </summary>
		public override AbstractBar[] translate(int[] msgValSeq)
		{
			return null;
		}

		/// <summary> This method translates the codewords to a
		/// 2-dimentional array of Datamatrix Bar Objects
		/// </summary>
		/// <param name="codewords">
		/// </param>
		public override AbstractBar[][] translate2D(int[] codewords)
		{
			// Every cell gets a fresh AbstractBar first, so the border and placement steps only
			// need to set its type.
			int symbol_row = SYMBOL_SIZE[sizeMode][0];
			int symbol_col = SYMBOL_SIZE[sizeMode][1];
			AbstractBar[][] matrix = new AbstractBar[symbol_row][];
			for (int i = 0; i < matrix.Length; i++)
			{
				matrix[i] = new AbstractBar[symbol_col];
				for (int j = 0; j < matrix[i].Length; j++)
				{
					matrix[i][j] = new AbstractBar(); 
				}
			}
			
			int num_data_row = 1;
			int num_data_col = 1;
			if (sizeMode < NUM_OF_SQUR_SYMBOL)
			{
				// Square sizes hold a square number of regions, so the square root gives regions
				// per side: 32x32 has 4 regions, laid out 2 by 2, each 14 + 2 = 16 modules.
				// Rectangular sizes put all their regions side by side in one row: 8x32 has 2
				// regions of 6x14, giving 8 rows and 2 * 16 columns.
				num_data_row = (int) (System.Math.Sqrt(NUM_OF_DATA_REGION[sizeMode]));
				num_data_col = num_data_row;
			}
			else
			{
				num_data_col = NUM_OF_DATA_REGION[sizeMode];
			}
			
			// Borders are drawn first; placeCodewords skips border rows and columns, so it does
			// not overwrite them.
			for (int data_row = 0; data_row < num_data_row; data_row++)
			{
				for (int data_col = 0; data_col < num_data_col; data_col++)
				{
					drawRegionBorder(matrix, data_row, data_col);
				}
			}
			
			placeCodewords(matrix, codewords);
			return matrix;
		}
		
		
		
		private void  drawRegionBorder(AbstractBar[][] matrix, int data_row, int data_col)
		{
			// Each region takes a block of its data size plus 2 in each direction, so the block
			// for region (1, 0) of a 32x32 symbol starts at row 16.
			int start_row = data_row * (DATA_REGION_SIZE[sizeMode][0] + 2);
			int start_col = data_col * (DATA_REGION_SIZE[sizeMode][1] + 2);
			int stop_row = start_row + (DATA_REGION_SIZE[sizeMode][0] + 2) - 1;
			int stop_col = start_col + (DATA_REGION_SIZE[sizeMode][1] + 2) - 1;
			//left and right borders
			for (int row = start_row; row < stop_row; row++)
			{
				setModule(matrix[row][start_col], MODULE_DARK);
				// The right column alternates, dark on odd rows. Every block size is even, so each
				// block starts on an even row and column, and absolute parity matches parity
				// within the block.
				int barsize = (row % 2) != 0?MODULE_DARK:MODULE_LIGHT;
				setModule(matrix[row][stop_col], barsize);
			}
			//top and bottom borders
			for (int col = start_col; col < stop_col; col++)
			{
				// The top row is dark on even columns; the bottom row is solid dark, as is the
				// left column set above.
				int barsize = (col %2 ==0)?MODULE_DARK:MODULE_LIGHT;
				setModule(matrix[start_row][col], barsize);
				setModule(matrix[stop_row][col], MODULE_DARK);
			}
		}
		
		private int placeCodewords(AbstractBar[][] matrix, int[] codewords)
		{
			// The mapping matrix covers only data modules. Its byte count is area / 8, e.g. 8x8
			// gives 8 codewords for 10x10, matching TOTAL_CODEWORDS.
			int[][] bytepos_matrix = DataMatrixPlacement.GetBytePosMatrix(MAPPING_SIZE[sizeMode][0], MAPPING_SIZE[sizeMode][1], MAPPING_SIZE[sizeMode][0] * MAPPING_SIZE[sizeMode][1] / 8);
			// bytepos_matrix has the dimensions of MAPPING_SIZE[sizeMode]
			
			
			int matrix_row_off = 0, matrix_col_off;
			for (int cur_row = 0; cur_row < SYMBOL_SIZE[sizeMode][0]; cur_row++)
			{
				// first check if we are in the border between data regions
				if ((cur_row % (DATA_REGION_SIZE[sizeMode][0] + 2) == 0 || cur_row % (DATA_REGION_SIZE[sizeMode][0] + 2) == DATA_REGION_SIZE[sizeMode][0] + 1))
				{
					// Counting skipped border rows turns cur_row - matrix_row_off into the mapping
					// row. In 32x32, with period 16, rows 0, 15, 16 and 31 are skipped, and row 17
					// maps to 17 - 3 = 14.
					matrix_row_off++;
					continue;
				}
				
				matrix_col_off = 0;
				for (int cur_col = 0; cur_col < SYMBOL_SIZE[sizeMode][1]; cur_col++)
				{
					// we are in the border
					if ((cur_col % (DATA_REGION_SIZE[sizeMode][1] + 2) == 0 || cur_col % (DATA_REGION_SIZE[sizeMode][1] + 2) == DATA_REGION_SIZE[sizeMode][1] + 1))
					{
						// The column offset restarts on each row and works the same way for border
						// columns.
						matrix_col_off++;
						continue;
					}
					int bytepos = bytepos_matrix[cur_row - matrix_row_off][cur_col - matrix_col_off];
					// then see which values to fill
					int codeword_index = bytepos / 10 - 1;
					int bar_size = 0;
					// We're in a regular symbol
					if (codeword_index >= 0)
					{
						int bit_in_byte = 8 - (bytepos % 10);
						bar_size = (((codewords[codeword_index] >> bit_in_byte) & 1) != 0)?MODULE_DARK:MODULE_LIGHT;
					}
					else
					{
						// Values below 10 name no codeword; these modules are dark when the value
						// is nonzero and light when it is zero.
						bar_size = (bytepos != 0)?MODULE_DARK:MODULE_LIGHT;
					}
					setModule(matrix[cur_row][cur_col], bar_size);
				}
			}
			return 0;
		}
		
		private void setModule(AbstractBar bar, int barSize)
		{
			if (barSize == MODULE_DARK)
			{
				bar.setType(AbstractBar.TYPE_BAR);
			}
			else
			{
				bar.setType(AbstractBar.TYPE_SPACE);
			}
			// Module width is always MODULE_DARK's value, 1, whatever the module's colour.
			bar.setModuleWidth(MODULE_DARK);
			bar.setInterval(false);
		}

		/// <summary>
		/// The constructor marks human-readable text as unsupported, so no text is produced.
		/// </summary>
		public override PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			return null;
		}

		static SpecDataMatrix()
		{
			DATA_CODEWORDS = new int[]{3, 5, 8, 12, 18, 22, 30, 36, 44, 62, 86, 114, 144, 174, 204, 
			280, 368, 456, 576, 696, 816, 1050, 1304, 1558, 5, 10, 16, 22, 32, 49};
			{
				// Full symbol sizes: for squares, regions per side times (region size + 2), e.g. 6
				// * 24 = 144.
				SYMBOL_SIZE = new int[][]{new int[]{10, 10}, new int[]{12, 12}, new int[]{14, 14}, new int[]{16, 16}, new int[]{18, 18}, new int[]{20, 20}, new int[]{22, 22}, new int[]{24, 24}, new int[]{26, 26}, new int[]{32, 32}, new int[]{36, 36}, new int[]{40, 40}, new int[]{44, 44}, new int[]{48, 48}, new int[]{52, 52}, new int[]{64, 64}, new int[]{72, 72}, new int[]{80, 80}, new int[]{88, 88}, new int[]{96, 96}, new int[]{104, 104}, new int[]{120, 120}, new int[]{132, 132}, new int[]{144, 144}, new int[]{8, 18}, new int[]{8, 32}, new int[]{12, 26}, new int[]{12, 36}, new int[]{16, 36}, new int[]{16, 48}};
				// Mapping sizes are regions per side times region size, e.g. 2 * 14 = 28 for 32x32
				// and 2 * 14 = 28 columns for 8x32.
				MAPPING_SIZE = new int[][]{new int[]{8, 8}, new int[]{10, 10}, new int[]{12, 12}, new int[]{14, 14}, new int[]{16, 16}, new int[]{18, 18}, new int[]{20, 20}, new int[]{22, 22}, new int[]{24, 24}, new int[]{28, 28}, new int[]{32, 32}, new int[]{36, 36}, new int[]{40, 40}, new int[]{44, 44}, new int[]{48, 48}, new int[]{56, 56}, new int[]{64, 64}, new int[]{72, 72}, new int[]{80, 80}, new int[]{88, 88}, new int[]{96, 96}, new int[]{108, 108}, new int[]{120, 120}, new int[]{132, 132}, new int[]{6, 16}, new int[]{6, 28}, new int[]{10, 24}, new int[]{10, 32}, new int[]{14, 32}, new int[]{14, 44}};
				// Size of one data region, excluding its two border rows and columns;
				// placeCodewords uses it with the border as the repeat period.
				DATA_REGION_SIZE = new int[][]{new int[]{8, 8}, new int[]{10, 10}, new int[]{12, 12}, new int[]{14, 14}, new int[]{16, 16}, new int[]{18, 18}, new int[]{20, 20}, new int[]{22, 22}, new int[]{24, 24}, new int[]{14, 14}, new int[]{16, 16}, new int[]{18, 18}, new int[]{20, 20}, new int[]{22, 22}, new int[]{24, 24}, new int[]{14, 14}, new int[]{16, 16}, new int[]{18, 18}, new int[]{20, 20}, new int[]{22, 22}, new int[]{24, 24}, new int[]{18, 18}, new int[]{20, 20}, new int[]{22, 22}, new int[]{6, 16}, new int[]{6, 14}, new int[]{10, 24}, new int[]{10, 16}, new int[]{14, 16}, new int[]{14, 22}};
			}
		}
	}
}
