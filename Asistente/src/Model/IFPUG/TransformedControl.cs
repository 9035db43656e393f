/*
 * Pairs a representation control with a transactional function and reports its unadjusted function
 * points. Callers add DET and FTR counts, then call Measure, which stores the result in Ufp for
 * the text and HTML output to read. Control is never set here, so it must be assigned before
 * either output method runs.
 */
using Asistente.Model.General;
using Asistente.Model.Representation;
using System.Text;
namespace Asistente.Model.IFPUG
{
    public class TransformedControl : IMeasurable
    {
        private Asistente.Model.Representation.Control control;
        public Control Control
        {
          get { return control; }
          set { control = value; }
        }
        
        private TransactionalFunction transactionalFunction;
        public TransactionalFunction TransactionalFunction
        {
          get { return transactionalFunction; }
          set { transactionalFunction = value; }
        }
       
        private int ufp;
        public int Ufp
        {
          get { return ufp; }
          set { ufp = value; }
        }

        /// <summary>
        /// Creates the transactional function up front so AddDet and AddFtr can add to it at once.
        /// </summary>
        public TransformedControl()
        {
            this.TransactionalFunction = new TransactionalFunction();
        }
        /// <summary>
        /// Counts accumulate: AddDet(3) then AddDet(2) adds 5 to whatever Det already held.
        /// </summary>
        public void AddDet(int det)
        {
            this.TransactionalFunction.Det += det;
        }
        public void AddFtr(int ftr)
        {
            this.TransactionalFunction.Ftr += ftr;
        }
        /// <summary>
        /// Ufp only changes here or through its setter, so output shows a stale value if counts
        /// change after measuring.
        /// </summary>
        public int Measure()
        {
            this.Ufp = this.TransactionalFunction.Measure();
            return this.Ufp;
        }
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("\t" + this.Control.Name);
            stringBuilder.Append("\t" + this.TransactionalFunction);
            stringBuilder.Append("\t" + this.Ufp);
            return stringBuilder.ToString();
        }
        /// <summary>
        /// Emits only the row's cells, not the enclosing tr element.
        /// </summary>
        internal string ToHtml()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("<td>");
            stringBuilder.Append(this.Control.Name);
            stringBuilder.Append("</td>");
            stringBuilder.Append(this.TransactionalFunction.ToHtml());
            stringBuilder.Append("<td>");
            stringBuilder.Append(this.Ufp);
            stringBuilder.Append("</td>");
            return stringBuilder.ToString();
        }
    }
}
