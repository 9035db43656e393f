/*
 * Pairs an Entity with the DataFunction built for it, accumulates its DET and RET counts, and
 * caches the resulting score in Ufp for text and HTML output.
 */
using System.Text;
using Asistente.Model.General;
using Asistente.Model.Representation;
namespace Asistente.Model.IFPUG
{
    public class TransformedEntity: IMeasurable
    {
        public Entity Entity { get; set; }
        public DataFunction DataFunction { get; set; }
        public int Ufp { get; set; }

        /// <summary>
        /// The DataFunction is created here so that AddDet, AddRet and nested object initializers
        /// can write to it straight away.
        /// </summary>
        public TransformedEntity()
        {
            DataFunction = new DataFunction();
        }

        /// <summary>
        /// Adds to the running total instead of replacing it, so repeated calls accumulate.
        /// </summary>
        public void AddDet(int det)
        {
            this.DataFunction.Det += det;
        }

        public void AddRet(int ret)
        {
            this.DataFunction.Ret += ret;
        }
        public int Measure()
        {
            Ufp = DataFunction.Measure();
            return Ufp;
        }

        /// <summary>
        /// Both ToString and ToHtml print Ufp, which stays 0 until Measure has run; both also
        /// dereference Entity, so Entity must be set first.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("\t" + Entity.Name);
            sb.Append("\t" + DataFunction.ToString());
            sb.Append("\t" + Ufp);
            return sb.ToString();
        }

        internal string ToHtml()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<td>");
            sb.Append(Entity.Name);
            sb.Append("</td>");
            sb.Append(DataFunction.ToHtml());
            sb.Append("<td>");
            sb.Append(Ufp);
            sb.Append("</td>");
            return sb.ToString();
        }
    }
}
