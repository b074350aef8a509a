namespace OnBarcode.Barcode.Inner.spec.datamatrix
{
	/// <summary>
	/// ECC 200 module placement.
	/// </summary>
	public class DataMatrixPlacement
	{
		/// <summary>
		/// Lays the codewords out over the mapping matrix, without the finder patterns and
		/// alignment patterns. Each module gets (codeword index + 1) * 10 + bit number, bit 1
		/// being the most significant; a module left unused holds 1 when dark and 0 when light.
		/// </summary>
		/// <param name="rows">rows of the mapping matrix</param>
		/// <param name="columns">columns of the mapping matrix</param>
		/// <param name="codewords">number of codewords that the matrix holds</param>
		public static int[][] GetBytePosMatrix(int rows, int columns, int codewords)
		{
			int[][] matrix = new int[rows][];
			for (int i = 0; i < rows; i++)
			{
				matrix[i] = new int[columns];
			}

			int chr = 1;
			int row = 4;
			int col = 0;
			do
			{
				// the four corner cases
				if (row == rows && col == 0)
				{
					placeCorner(matrix, CORNER_1, chr++);
				}
				if (row == rows - 2 && col == 0 && columns % 4 != 0)
				{
					placeCorner(matrix, CORNER_2, chr++);
				}
				if (row == rows - 2 && col == 0 && columns % 8 == 4)
				{
					placeCorner(matrix, CORNER_3, chr++);
				}
				if (row == rows + 4 && col == 2 && columns % 8 == 0)
				{
					placeCorner(matrix, CORNER_4, chr++);
				}
				// sweep upward to the right
				do
				{
					if (row < rows && col >= 0 && matrix[row][col] == 0)
					{
						placeUtah(matrix, row, col, chr++);
					}
					row -= 2;
					col += 2;
				} while (row >= 0 && col < columns);
				row += 1;
				col += 3;
				// sweep downward to the left
				do
				{
					if (row >= 0 && col < columns && matrix[row][col] == 0)
					{
						placeUtah(matrix, row, col, chr++);
					}
					row += 2;
					col -= 2;
				} while (row < rows && col >= 0);
				row += 3;
				col += 1;
			} while (row < rows || col < columns);

			// fixed pattern in the lower right corner when it is left unused
			if (matrix[rows - 1][columns - 1] == 0)
			{
				matrix[rows - 1][columns - 1] = 1;
				matrix[rows - 2][columns - 2] = 1;
			}
			return matrix;
		}

		/// <summary>Corner shapes as {row, col} pairs for bits 1 to 8; a negative value counts from the far side.</summary>
		private static readonly int[][] CORNER_1 = new int[][]{new int[]{-1, 0}, new int[]{-1, 1}, new int[]{-1, 2}, new int[]{0, -2}, new int[]{0, -1}, new int[]{1, -1}, new int[]{2, -1}, new int[]{3, -1}};
		private static readonly int[][] CORNER_2 = new int[][]{new int[]{-3, 0}, new int[]{-2, 0}, new int[]{-1, 0}, new int[]{0, -4}, new int[]{0, -3}, new int[]{0, -2}, new int[]{0, -1}, new int[]{1, -1}};
		private static readonly int[][] CORNER_3 = new int[][]{new int[]{-3, 0}, new int[]{-2, 0}, new int[]{-1, 0}, new int[]{0, -2}, new int[]{0, -1}, new int[]{1, -1}, new int[]{2, -1}, new int[]{3, -1}};
		private static readonly int[][] CORNER_4 = new int[][]{new int[]{-1, 0}, new int[]{-1, -1}, new int[]{0, -3}, new int[]{0, -2}, new int[]{0, -1}, new int[]{1, -3}, new int[]{1, -2}, new int[]{1, -1}};

		private static void placeCorner(int[][] matrix, int[][] corner, int chr)
		{
			int rows = matrix.Length;
			int columns = matrix[0].Length;
			for (int bit = 0; bit < 8; bit++)
			{
				int row = corner[bit][0] < 0 ? rows + corner[bit][0] : corner[bit][0];
				int col = corner[bit][1] < 0 ? columns + corner[bit][1] : corner[bit][1];
				matrix[row][col] = chr * 10 + bit + 1;
			}
		}

		/// <summary>The standard L-shaped codeword whose bit 8 sits at (row, col).</summary>
		private static void placeUtah(int[][] matrix, int row, int col, int chr)
		{
			placeModule(matrix, row - 2, col - 2, chr, 1);
			placeModule(matrix, row - 2, col - 1, chr, 2);
			placeModule(matrix, row - 1, col - 2, chr, 3);
			placeModule(matrix, row - 1, col - 1, chr, 4);
			placeModule(matrix, row - 1, col, chr, 5);
			placeModule(matrix, row, col - 2, chr, 6);
			placeModule(matrix, row, col - 1, chr, 7);
			placeModule(matrix, row, col, chr, 8);
		}

		/// <summary>A module outside the matrix wraps round to the opposite side.</summary>
		private static void placeModule(int[][] matrix, int row, int col, int chr, int bit)
		{
			int rows = matrix.Length;
			int columns = matrix[0].Length;
			if (row < 0)
			{
				row += rows;
				col += 4 - ((rows + 4) % 8);
			}
			if (col < 0)
			{
				col += columns;
				row += 4 - ((columns + 4) % 8);
			}
			matrix[row][col] = chr * 10 + bit;
		}
	}
}
