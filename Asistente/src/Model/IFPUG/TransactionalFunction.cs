/*
 * Holds one IFPUG transactional function as a type plus DET and FTR counts. It sizes itself by
 * passing both counts to the method of the IfpugMeasureManager singleton that matches its type. It
 * can also render the same three values as tab-separated text or as HTML table cells.
 */
using Asistente.Model.General;
using Asistente.Model.IFPUG.MeasureUtilities;
using System;
using System.Text;

namespace Asistente.Model.IFPUG
{
    public class TransactionalFunction : IMeasurable
    {
        public int Det
        {
            get;
            set;
        }

        public int Ftr
        {
            get;
            set;
        }

        public TransactionalFunctionType Type
        {
            get;
            set;
        }

        public int Measure()
        {
            switch (Type)
            {
                case TransactionalFunctionType.Ei:
                    return IfpugMeasureManager.Instance.EiMeasure(Det, Ftr);
                case TransactionalFunctionType.Eo:
                    return IfpugMeasureManager.Instance.EoMeasure(Det, Ftr);
                case TransactionalFunctionType.Eq:
                    return IfpugMeasureManager.Instance.EqMeasure(Det, Ftr);
                // Values other than Ei, Eo and Eq reach this branch and throw, so Type must be one
                // of those three before Measure is called.
                default:
                    throw new NotSupportedException();
            }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("\t" + Type.ToString().ToUpper());
            sb.Append("\t" + Det);
            sb.Append("\t" + Ftr);
            return sb.ToString();
        }

        /// <summary>
        /// Returns only three td cells with no row element around them, holding the upper-cased
        /// type, the DET count and the FTR count in that order.
        /// </summary>
        internal string ToHtml()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<td>");
            sb.Append(Type.ToString().ToUpper());
            sb.Append("</td>");
            sb.Append("<td>");
            sb.Append(Det);
            sb.Append("</td>");
            sb.Append("<td>");
            sb.Append(Ftr);
            sb.Append("</td>");
            return sb.ToString();
        }

    }
}
