/*
 * Lays out one GS1 DataBar symbol as rows of modules (1 bar, 0 space) in a caller-supplied matrix
 * whose rows have at least 50 columns. The first 21 element widths fill the top data row and the
 * next 21 fill the bottom data row, each framed by two fixed modules at either end. The separator
 * rows between them are derived from the finished data rows, so each method writes its data rows
 * first and its separator rows last. Neither method allocates; they only overwrite the cells they
 * reach.
 */
namespace Barcode.Modules
{
	/// <summary>
	/// Transforms GS1 DataBar element widths into module rows.
	/// </summary>
	internal class ModuleTransformer
	{
		//bar
        private static int BAR = 1;

        //space
        private static int SPACE = 0;
        
        //count of element per gs1 databar sub item.
        private static int PER_ONE_MODULES_COUNT = 42;
        //width of one side
        private static int MIX_WIDTH = 50;
        /// <summary>
        /// Number of element widths per data row; PER_ONE_MODULES_COUNT is twice this, and
        /// MIX_WIDTH is the module count of each row.
        /// </summary>
        private static int WIDTH_OF_ONE = 21;

        /// <summary>
        /// Needs at least three rows of MIX_WIDTH cells and at least 42 widths. Each half fills
        /// from column 2, so its widths should sum to 46 to meet the fixed modules at columns 48
        /// and 49.
        /// </summary>
        public static void transformElementToModule(int[][] moduleMatrix, int[] elementWidths)
        {
            moduleMatrix[0][0] = SPACE;
            moduleMatrix[0][1] = BAR;

            int p = 2; //counter

            for (int k = 0; k < WIDTH_OF_ONE; k++)
            {
                for (int j = 0; j < elementWidths[k]; j++)
                {
                    // Even-indexed elements are spaces and odd ones bars, so widths 1, 2 give
                    // modules 0, 1, 1.
                    moduleMatrix[0][p++] = k % 2;
                }
            }
            moduleMatrix[0][MIX_WIDTH - 2] = BAR;
            moduleMatrix[0][MIX_WIDTH - 1] = SPACE;

            moduleMatrix[2][0] = BAR;
            moduleMatrix[2][1] = SPACE;

            p = 2; //counter
            for (int k = WIDTH_OF_ONE; k < PER_ONE_MODULES_COUNT; k++)
            {
                for (int j = 0; j < elementWidths[k]; j++)
                {
                    moduleMatrix[2][p++] = k % 2;
                }
            }
            moduleMatrix[2][MIX_WIDTH - 2] = SPACE;
            moduleMatrix[2][MIX_WIDTH - 1] = BAR;

            //making up the one side matrix
            for (int k = 0; k < MIX_WIDTH; k++)
            {
                if (k < 4 || k >= MIX_WIDTH - 4)
                {
                    moduleMatrix[1][k] = SPACE;
                    continue;
                }
                // Where both data rows agree the separator takes the opposite: both bar gives
                // space, both space gives bar.
                if (moduleMatrix[0][k] == moduleMatrix[2][k])
                {
                    moduleMatrix[1][k] = (moduleMatrix[0][k] == SPACE) ? BAR : SPACE;
                }
                else
                {
                    // Where the data rows differ the separator alternates from its left neighbour;
                    // column 3 is always space, so column 4 has a defined start.
                    moduleMatrix[1][k] = (moduleMatrix[1][k - 1] == SPACE) ? BAR : SPACE;
                }
            }
		}

        public static void transformElementToModuleOmni(int[][] moduleMatrix, int[] elementWidths)
        {
            moduleMatrix[0][0] = SPACE;
            moduleMatrix[0][1] = BAR;

            int p = 2; //counter

            for (int k = 0; k < WIDTH_OF_ONE; k++)
            {
                for (int j = 0; j < elementWidths[k]; j++)
                {
                    moduleMatrix[0][p++] = k % 2;
                    // Separator rows 1 and 3 start as inverses of the data rows beside them.
                    moduleMatrix[1][p-1] = (moduleMatrix[0][p-1] == SPACE) ? BAR : SPACE;

                    // Inside elements 8 and 10 the separator alternates after the first module
                    // instead, so a width-3 space element gives bar, space, bar.
                    if (k == 8 || k == 10) //RSS omni, 'G1' and 'G3'
                    {
                        if (j != 0)
                        {
                            moduleMatrix[1][p - 1] = (moduleMatrix[1][p - 2] == SPACE) ? BAR : SPACE;
                        }
                    }
                }
            }
            moduleMatrix[0][MIX_WIDTH - 2] = BAR;
            moduleMatrix[0][MIX_WIDTH - 1] = SPACE;

            moduleMatrix[4][0] = BAR;
            moduleMatrix[4][1] = SPACE;

            p = 2; //counter
            for (int k = WIDTH_OF_ONE; k < PER_ONE_MODULES_COUNT; k++)
            {
                for (int j = 0; j < elementWidths[k]; j++)
                {
                    moduleMatrix[4][p++] = k % 2;
                    moduleMatrix[3][p - 1] = (moduleMatrix[4][p - 1] == SPACE) ? BAR : SPACE;

                    if (k == WIDTH_OF_ONE + 11) //RSS omni, 'X3a'
                    {
                        if (j != 0)
                        {
                            moduleMatrix[3][p - 1] = (moduleMatrix[3][p - 2] == SPACE) ? BAR : SPACE;
                        }
                    }
                }
            }
            moduleMatrix[4][MIX_WIDTH - 2] = SPACE;
            moduleMatrix[4][MIX_WIDTH - 1] = BAR;

            //making up the one side matrix
            for (int k = 0; k < MIX_WIDTH; k++)
            {
                if (k < 4 || k >= MIX_WIDTH - 4)
                {
                    moduleMatrix[1][k] = SPACE;
                    moduleMatrix[2][k] = SPACE;
                    moduleMatrix[3][k] = SPACE;
                    continue;
                }

                // The middle row alternates space and bar, starting with space at column 4 since 4
                // is even.
                moduleMatrix[2][k] = k % 2;
            }
        }
	}
}
