/*
 * Rates a function's complexity as a point value by sorting two counts into three bands each and
 * reading one cell of a fixed 3x3 table. The public wrappers choose which count is the row, set
 * the band limits for each function kind, and pass everything to one of two shared band-and-lookup
 * methods. The four tables are static and are filled only inside the Instance getter, so Instance
 * must be read before any measuring call, or the lookup finds a null table.
 */
namespace Asistente.Model.IFPUG.MeasureUtilities
{
    public class IFPUGMeasureManager
    {
        /// <summary>
        /// Holds the single shared object, which is created on the first read of Instance.
        /// </summary>
        private static IFPUGMeasureManager instance;
        private static int[,] EIF { get; set; }
        private static int[,] ILF { get; set; }
        private static int[,] EIEQ { get; set; }
        private static int[,] EO { get; set; }

        /// <summary>Lazy initialization singleton</summary>
        public static IFPUGMeasureManager Instance
        {
            get
            {
                // Creating the object and filling the tables happen together here, once. Later
                // reads return the same object and leave the tables unchanged.
                if (instance == null)
                {
                    instance = new IFPUGMeasureManager();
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

        public int DataFunctionMeasure(
            int rowValue, int columnValue,
            int menCol, int medCol,
            int menRow, int medRow,
            DataFunctionType dataFunctionType)
        {
            int i = -1;
            int j = -1;

            // Band rule: a value below menRow is band 0, from menRow up to but not including
            // medRow is band 1, and medRow or above is band 2. Negative counts land in band 0. The
            // -1 starting values are always replaced before use.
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
            // Any enum value other than EIF or ILF throws NotImplementedException instead of
            // returning a value.
            switch (dataFunctionType)
            {
                case DataFunctionType.EIF:
                    return EIF[i, j];
                case DataFunctionType.ILF:
                    return ILF[i, j];
                default:
                    throw new System.NotImplementedException();
            }
        }

        public int ILFMeasure(int detValue, int retValue)
        {
            // Rows are RET counts with limits 2 and 6, and columns are DET counts with limits 20
            // and 51. For example, 25 DETs and 3 RETs give i=1 and j=1, so the result is
            // ILF[1,1]=10.
            return DataFunctionMeasure(retValue, detValue, 20, 51, 2, 6, DataFunctionType.ILF);
        }

        public int EIFMeasure(int detValue, int retValue)
        {
            return DataFunctionMeasure(retValue, detValue, 20, 51, 2, 6, DataFunctionType.EIF);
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
            // EI and EQ read the same table. They differ only in the limits their wrappers pass.
            switch (transactionalFunctionType)
            {
                case TransactionalFunctionType.EI:
                    return EIEQ[i, j];
                case TransactionalFunctionType.EO:
                    return EO[i, j];
                case TransactionalFunctionType.EQ:
                    return EIEQ[i, j];
                default:
                    throw new System.NotImplementedException();
            }
        }

        public int EIMeasure(int detValue, int ftrValue)
        {
            // Example: 4 DETs and 2 FTRs give i=1 (2 ≤ 2 < 3) and j=0 (4 < 5), so the result is
            // EIEQ[1,0]=3.
            return TransactionalFunctionMeasure(ftrValue, detValue, 5, 16, 2, 3, TransactionalFunctionType.EI);
        }

        public int EOMeasure(int detValue, int ftrValue)
        {
            // Example: 20 DETs and 4 FTRs reach the top band on both axes (4 ≥ 4, 20 ≥ 20), so the
            // result is EO[2,2]=7.
            return TransactionalFunctionMeasure(ftrValue, detValue, 6, 20, 2, 4, TransactionalFunctionType.EO);
        }

        public int EQMeasure(int detValue, int ftrValue)
        {
            return TransactionalFunctionMeasure(ftrValue, detValue, 6, 20, 2, 4, TransactionalFunctionType.EQ);
        }
    }
}
