/*
 * Scores IFPUG data functions (ILF, EIF) and transactional functions (EI, EO, EQ) by looking them
 * up in 3×3 complexity tables. Each XxxMeasure method supplies fixed band thresholds and forwards
 * to DataFunctionMeasure or TransactionalFunctionMeasure. Those two methods turn the two counts
 * into a row and a column index, then read the table for the requested type. The four tables are
 * static and are filled only when the Instance getter first creates the singleton, so callers must
 * read Instance before measuring.
 */
namespace Asistente.Model.IFPUG.MeasureUtilities
{
    /// <summary>
    /// Provides access to measurement methods
    /// </summary>
    public class IfpugMeasureManager
    {
        private static IfpugMeasureManager _instance = null;

        #region DataFunction Dims
        private static int[,] Eif { get; set; }
        private static int[,] Ilf { get; set; }
        #endregion DataFunctions Dims

        public static IfpugMeasureManager Instance
        {
            get {
                if (_instance == null)
                {
                    _instance = new IfpugMeasureManager();

                    // Rows rise with the row-count band and columns with the column-count band, so
                    // [0,0] is the lowest score and [2,2] the highest; EI and EQ share EiEq.
                    Ilf = new[,] { { 7, 7, 10 }, { 7, 10, 15 }, { 10, 15, 15 }};
                    Eif = new[,] { { 5, 5, 7 }, { 5, 7, 10 }, { 7, 10, 10 } };
                    Eo = new[,] { { 4, 4, 5 }, { 4, 5, 7 }, { 5, 7, 7 } };
                    EiEq = new[,] { { 3, 3, 4 }, { 3, 4, 6 }, { 4, 6, 6 } };
                }
                return _instance;
            }
        }

        /// <summary>
        /// Each count maps to band 0, 1 or 2: below the "men" threshold is 0, from "men" up to but
        /// excluding "med" is 1, and at or above "med" is 2; negative counts fall into band 0. The
        /// parameter list puts the column thresholds before the row thresholds. Any type other than
        /// Eif or Ilf throws NotImplementedException.
        /// </summary>
        public int DataFunctionMeasure(int rowValue, int columnValue, int menCol, int medCol, int menRow, int medRow,
                                       DataFunctionType dataFunctionType)
        {
            int row;
            if (rowValue < menRow)
            {
                row = 0;
            }
            else if (menRow <= rowValue && rowValue < medRow)
            {
                row = 1;
            }
            else
            {
                row = 2;
            }
            int column;
            if (columnValue < menCol)
            {
                column = 0;
            }
            else if (menCol <= columnValue && columnValue < medCol)
            {
                column = 1;
            }
            else
            {
                column = 2;
            }
            switch (dataFunctionType)
            {
                case DataFunctionType.Eif:
                    return Eif[row, column];
                case DataFunctionType.Ilf:
                    return Ilf[row, column];
                default:
                    throw new System.NotImplementedException();
            }
        }

        /// <summary>
        /// RETs choose the row (&lt;2, 2–5, ≥6) and DETs choose the column (&lt;20, 20–50, ≥51).
        /// Example: DET 25 and RET 3 give row 1, column 1, so Ilf[1,1] = 10.
        /// </summary>
        public int IlfMeasure(int detValue, int retValue)
        {
            return DataFunctionMeasure(retValue, detValue, 20, 51, 2, 6, DataFunctionType.Ilf);
        }
        public int EifMeasure(int detValue, int retValue)
        {
            return DataFunctionMeasure(retValue, detValue, 20, 51, 2, 6, DataFunctionType.Eif);
        }
        #region TransactionFunction Dims
        private static int[,] Eo { get; set; }
        private static int[,] EiEq { get; set; }
        #endregion TransactionFunctions Dims

        /// <summary>
        /// Uses the same banding as DataFunctionMeasure; EI and EQ read EiEq, and EO reads Eo.
        /// </summary>
        public int TransactionalFunctionMeasure(int rowValue, int columnValue, int menCol, int medCol, int menRow, int medRow,
        TransactionalFunctionType transactionalFunctionType)
        {
            int row;
            if (rowValue < menRow)
            {
                row = 0;
            }
            else if (menRow <= rowValue && rowValue < medRow)
            {
                row = 1;
            }
            else
            {
                row = 2;
            }
            int column;
            if (columnValue < menCol)
            {
                column = 0;
            }
            else if (menCol <= columnValue && columnValue < medCol)
            {
                column = 1;
            }
            else
            {
                column = 2;
            }
            switch (transactionalFunctionType)
            {
                case TransactionalFunctionType.Ei:
                    return EiEq[row, column];
                case TransactionalFunctionType.Eo:
                    return Eo[row, column];
                case TransactionalFunctionType.Eq:
                    return EiEq[row, column];
                default:
                    throw new System.NotImplementedException();
            }
        }

        public int EiMeasure(int detValue, int ftrValue)
        {

            // FTRs choose the row (<2, exactly 2, ≥3) and DETs choose the column (<5, 5–15, ≥16).
            // Example: DET 4 and FTR 2 give row 1, column 0, so EiEq[1,0] = 3.
            return TransactionalFunctionMeasure(ftrValue, detValue, 5, 16, 2, 3, TransactionalFunctionType.Ei);
        }

        public int EoMeasure(int detValue, int ftrValue)
        {
            return TransactionalFunctionMeasure(ftrValue, detValue, 6, 20, 2, 4, TransactionalFunctionType.Eo);
        }

        public int EqMeasure(int detValue, int ftrValue)
        {
            // Uses the EO thresholds but the EiEq table, so an EQ scores lower than an EO with the
            // same counts. Example: DET 10 and FTR 3 give [1,1], which is 4 for EQ and 5 for EO.
            return TransactionalFunctionMeasure(ftrValue, detValue, 6, 20, 2, 4, TransactionalFunctionType.Eq);
        }
    }
}
