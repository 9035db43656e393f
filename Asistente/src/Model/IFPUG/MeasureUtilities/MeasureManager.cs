/*
 * Turns a data or transactional function's two counts into a point value. Each count is placed in
 * one of three bands, and the band pair indexes a 3x3 table chosen by function kind. The ILF, EIF,
 * EI, EO and EQ wrappers fix the argument order and band limits, then delegate to
 * DataFunctionMeasure or TransactionalFunctionMeasure. The static tables are created only when
 * Instance is first read, so measuring before that point dereferences null arrays.
 */
namespace Asistente.Model.IFPUG.MeasureUtilities
{
    /// <summary>
    /// Manages information used to get measurements for function points.
    /// </summary>
    public class MeasureManager
    {
        /// <summary>
        /// Shared instance, assigned lazily by the Instance getter.
        /// </summary>
        private static MeasureManager instance;
        private static int[,] EIF { get; set; }
        private static int[,] ILF { get; set; }
        private static int[,] EIEQ { get; set; }
        private static int[,] EO { get; set; }

        /// <summary>Lazy initialization singleton</summary>
        public static MeasureManager Instance
        {
            get
            {
                // The tables are filled in the same branch that creates the instance, so they are
                // built once and reused by every later call.
                if (instance == null)
                {
                    instance = new MeasureManager();
                    ILF = new int[,]{
                    {7,7,10},
                    {7,10,15},
                    {10,15,15}
                    };

                    EIF = new int[,]{
                    {5,5,7},
                    {5,7,10},
                    {7,10,10}
                    };

                    EO = new int[,]{
                    {4,4,5},
                    {4,5,7},
                    {5,7,7}
                    };

                    EIEQ = new int[,]{
                    {3,3,4},
                    {3,4,6},
                    {4,6,6}
                    };
                }
                return instance;
            }
        }

        public int ILFMeasure(int detValue, int retValue)
        {
            // The RET count goes in as the row and the DET count as the column. For example, 10
            // DETs and 1 RET both fall below their lower limits (20 and 2), so the result is
            // ILF[0,0]=7.
            return DataFunctionMeasure(retValue, detValue, 20, 51, 2, 6, DataFunctionType.ILF);
        }

        public int EIFMeasure(int detValue, int retValue)
        {
            return DataFunctionMeasure(retValue, detValue, 20, 51, 2, 6, DataFunctionType.EIF);
        }

        public int EIMeasure(int detValue, int ftrValue)
        {
            // EI uses tighter limits than EO and EQ: FTR bands split at 2 and 3, DET bands at 5
            // and 16.
            return TransactionalFunctionMeasure(ftrValue, detValue, 5, 16, 2, 3, TransactionalFunctionType.EI);
        }

        public int EOMeasure(int detValue, int ftrValue)
        {
            return TransactionalFunctionMeasure(ftrValue, detValue, 6, 20, 2, 4, TransactionalFunctionType.EO);
        }

        public int EQMeasure(int detValue, int ftrValue)
        {
            // EQ takes its limits from EO but its points from the EIEQ table. For example, 6 DETs
            // and 1 FTR give i=0 and j=1, so the result is EIEQ[0,1]=3.
            return TransactionalFunctionMeasure(ftrValue, detValue, 6, 20, 2, 4, TransactionalFunctionType.EQ);
        }

        public int DataFunctionMeasure(
            int rowValue, int columnValue,
            int menCol, int medCol,
            int menRow, int medRow,
            DataFunctionType dataFunctionType)
        {
            int i = -1;
            int j = -1;

            // Each lower limit is inclusive in the band above it: a value equal to menRow goes to
            // band 1, and a value equal to medRow goes to band 2. Anything below menRow, including
            // negatives, is band 0.
            if (rowValue < menRow)
            {
                i = 0;
            }
            else if (menRow <= rowValue && rowValue < medRow)
            {
                i = 1;
            }
            else
            {
                i = 2;
            }

            if (columnValue < menCol)
            {
                j = 0;
            }
            else if (menCol <= columnValue && columnValue < medCol)
            {
                j = 1;
            }
            else
            {
                j = 2;
            }
            // An unmatched enum value yields -1 rather than an exception, so callers that sum
            // results should check for it.
            switch (dataFunctionType)
            {
                case DataFunctionType.EIF:
                    return EIF[i, j];
                case DataFunctionType.ILF:
                    return ILF[i, j];
                default:
                    return -1;
            }
        }

        public int TransactionalFunctionMeasure(
            int rowValue,
            int columnValue,
            int menCol, int medCol,
            int menRow, int medRow, TransactionalFunctionType transactionalFunctionType)
        {
            int i = -1;
            int j = -1;

            if (rowValue < menRow)
            {
                i = 0;
            }
            else if (menRow <= rowValue && rowValue < medRow)
            {
                i = 1;
            }
            else
            {
                i = 2;
            }

            if (columnValue < menCol)
            {
                j = 0;
            }
            else if (menCol <= columnValue && columnValue < medCol)
            {
                j = 1;
            }
            else
            {
                j = 2;
            }
            // EI and EQ both index EIEQ. Only the thresholds their wrappers pass make them differ.
            switch (transactionalFunctionType)
            {
                case TransactionalFunctionType.EI:
                    return EIEQ[i, j];
                case TransactionalFunctionType.EO:
                    return EO[i, j];
                case TransactionalFunctionType.EQ:
                    return EIEQ[i, j];
                default:
                    // Like the data-function lookup, this returns -1 for any transactional type
                    // that is not handled.
                    return -1;
            }
        }
    }
}
