using System.Text;
using Asistente.Model.General;
using Asistente.Model.Representation;
namespace Asistente.Model.IFPUG
{
    /// <summary>
    /// Pairs a use case with the transactional function it becomes, keeping the counts and the
    /// last measured unadjusted function points together.
    /// </summary>
    public class TransformedUseCase : IMeasurable
    {
        public UseCase UseCase { get; set; }
        public TransactionalFunction TransactionalFunction { get; set; }
        public int Ufp { get; set; }

        public TransformedUseCase()
        {
            TransactionalFunction = new TransactionalFunction();
        }

        public void AddDet(int det)
        {
            this.TransactionalFunction.Det += det;
        }

        public void AddFtr(int ftr)
        {
            this.TransactionalFunction.Ftr += ftr;
        }

        public int Measure()
        {
            // Ufp keeps the latest Measure result, which ToString and ToHtml print.
            Ufp = TransactionalFunction.Measure();
            return Ufp;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("\t" + UseCase.Name);
            sb.Append("\t" + TransactionalFunction);
            sb.Append("\t" + Ufp);
            return sb.ToString();
        }

        internal string ToHtml()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<td>");
            sb.Append(UseCase.Name);
            sb.Append("</td>");
            sb.Append(TransactionalFunction.ToHtml());
            sb.Append("<td>");
            sb.Append(Ufp);
            sb.Append("</td>");
            return sb.ToString();
        }
    }
}
