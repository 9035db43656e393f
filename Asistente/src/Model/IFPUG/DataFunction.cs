/*
 * Holds one IFPUG data function, of type Eif or Ilf, with its Det and Ret counts. It measures
 * itself by passing both counts to the shared IfpugMeasureManager, choosing the Eif or Ilf method
 * by type. ToHtml and ToString render the same three values as table cells or as tab-separated
 * text.
 */
using Asistente.Model.General;
using Asistente.Model.IFPUG.MeasureUtilities;
using System;
using System.Linq;
using System.Text;

namespace Asistente.Model.IFPUG
{
    public class DataFunction : IMeasurable
    {
        int _det;
        int _ret;
        DataFunctionType _type;

        public int Det
        {
            get
            {
                return _det;
            }
            set
            {
                _det = value;
            }
        }

        public int Ret
        {
            get
            {
                return _ret;
            }
            set
            {
                _ret = value;
            }
        }

        public DataFunctionType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        public int Measure()
        {
            switch (this.Type)
            {
                case DataFunctionType.Eif:
                    return IfpugMeasureManager.Instance.EifMeasure(this.Det, this.Ret);
                case DataFunctionType.Ilf:
                    return IfpugMeasureManager.Instance.IlfMeasure(this.Det, this.Ret);
            }
            // Any Type value other than Eif or Ilf reaches this throw, so measuring fails rather
            // than returning zero.
            throw new System.NotImplementedException();
        }
        /// <summary>
        /// Emits three cells, type, Det and Ret, without the surrounding row tags, e.g.
        /// "&lt;td&gt;ILF&lt;/td&gt;&lt;td&gt;5&lt;/td&gt;&lt;td&gt;2&lt;/td&gt;".
        /// </summary>
        internal string ToHtml()
        {
            var sb = new StringBuilder();
            sb.Append("<td>");
            // The enum name is upper-cased, so Ilf becomes "ILF".
            sb.Append(this.Type.ToString().ToUpper());
            sb.Append("</td>");
            sb.Append("<td>");
            sb.Append(this.Det);
            sb.Append("</td>");
            sb.Append("<td>");
            sb.Append(this.Ret);
            sb.Append("</td>");
            return sb.ToString();
        }

        /// <summary>
        /// Each value is preceded by a tab, e.g. "\tILF\t5\t2".
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("\t" + this.Type.ToString().ToUpper());
            sb.Append("\t" + this.Det);
            sb.Append("\t" + this.Ret);
            return sb.ToString();
        }
    }
}
