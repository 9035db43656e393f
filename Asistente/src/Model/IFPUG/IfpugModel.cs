/*
 * Holds the IFPUG function-point view of one application: transformed use cases and controls count
 * as transactional functions, and transformed entities count as data functions. Callers set App
 * and fill the three lists through the Add overloads, which only skip a control whose Control.Name
 * is already present. Measure sums each item's own Measure, while the reports total each group by
 * its Ufp property and read name and time from App, so App must be set before ToHtml or ToString.
 * ToString also derives decimal hours from App's clock fields and a UFP-per-hour speed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Asistente.Model.General;
using Asistente.Model.Representation;

namespace Asistente.Model.IFPUG
{
    public class IfpugModel : IMeasurable
    {
        /// <summary>
        /// Source of the name, elapsed time and hour, minute and second fields used by the reports;
        /// the constructor does not set it.
        /// </summary>
        private Application app;
	    private List<TransformedUseCase> transformedUseCases;
	    private List<TransformedEntity> transformedEntities;
	    private List<TransformedControl> transformedControls;

        public Application App
        {
            get { return app; }
            set { app = value; }
        }

		public List<TransformedUseCase> TransformedUseCases
		{
			get { return transformedUseCases; }
			set { transformedUseCases = value; }
		}

		public List<TransformedEntity> TransformedEntities
		{
			get { return transformedEntities; }
			set { transformedEntities = value; }
		}

		public List<TransformedControl> TransformedControls
		{
			get { return transformedControls; }
			set { transformedControls = value; }
		}

		/// <summary>
		/// Starts with three empty lists so Add, Measure and the reports work at once; App stays
		/// null until assigned.
		/// </summary>
		public IfpugModel()
		{
			TransformedUseCases = new List<TransformedUseCase>();
			TransformedEntities = new List<TransformedEntity>();
			TransformedControls = new List<TransformedControl>();
		}

		/// <summary>
		/// Use cases and entities are appended as given, with no duplicate check.
		/// </summary>
		public void Add(TransformedUseCase transformedUseCase)
        {
			TransformedUseCases.Add(transformedUseCase);
        }
	    
		public void Add(TransformedEntity transformedEntity)
	    {
		    TransformedEntities.Add(transformedEntity);
	    }

		/// <summary>
		/// Controls are kept unique by the name of their Control: the first one added with a name
		/// stays, and later ones with an equal name are dropped. The comparison is string.Equals,
		/// so it is case-sensitive and ordinal.
		/// </summary>
		public void Add(TransformedControl transformedControl)
		{
			var nameTransformedControl = transformedControl.Control.Name;
			var exist = false;
			// The loop scans the whole list even after a match; exist only records whether any
			// name matched.
			foreach (var tControl in TransformedControls)
			{
				if (tControl.Control.Name.Equals(nameTransformedControl))
				{
					exist = true;
				}
			}
			if (exist == false)
			{
				TransformedControls.Add(transformedControl);
			}
		}
        
        /// <summary>
        /// Sums the Measure result of every use case, control and entity; empty lists add zero, so
        /// an empty model measures 0.
        /// </summary>
        public int Measure()
        {
	        var aux = 0;

			aux += TransformedUseCases.Sum(transformedUc => transformedUc.Measure());
			aux += TransformedControls.Sum(transformedC => transformedC.Measure());
			aux += TransformedEntities.Sum(transformedE => transformedE.Measure());
			
            return aux;
        }

        /// <summary>
        /// Builds a full HTML page: the summary, then the transactional table for use cases and
        /// controls, then the data table for entities.
        /// </summary>
        public string ToHtml()
        {
            var stringBuilder = new StringBuilder();

            stringBuilder.AppendLine("<html>");
            stringBuilder.AppendLine("<head>");
			stringBuilder.AppendLine(GetSummary());
            stringBuilder.AppendLine("</head>");

            stringBuilder.AppendLine("<body>");
			stringBuilder.AppendLine("<br>");
            stringBuilder.AppendLine("<b><font size='3'>Trasactional functions</font></b>");
            stringBuilder.AppendLine("<br>");
            stringBuilder.AppendLine(GetTransactionalFunctionsHtmlTable());
            stringBuilder.AppendLine("<br>");
			stringBuilder.AppendLine("<b><font size='3'>Data functions</font></b>");
			stringBuilder.AppendLine("<br>");
            stringBuilder.AppendLine(GetDataFunctionsHtmlTable());
            stringBuilder.AppendLine("</body>");
            stringBuilder.AppendLine("</html>");

            return stringBuilder.ToString();
        }

		/// <summary>
		/// Reports the app name and time, the total from Measure, and counts in which controls are
		/// counted together with use cases as transactional functions.
		/// </summary>
		private string GetSummary()
		{
			var stringBuilder = new StringBuilder();
			stringBuilder.AppendLine("<b><font size='5' color='#0000A0'>IFPUG Summary</font></b>");
			stringBuilder.AppendLine("<br>");
			stringBuilder.AppendLine("<b><i><font size='4' color='#0000A0'> " + app.Name + "</font></i></b>");
			stringBuilder.AppendLine("<br>");
			stringBuilder.AppendLine("<br>");
			stringBuilder.AppendLine("Total size: " + Measure() + " UFP");
			stringBuilder.AppendLine("<br>");
			stringBuilder.AppendLine("Total time: " + app.GetTime());
            stringBuilder.AppendLine("<br>");
            stringBuilder.AppendLine("<br>");
            stringBuilder.AppendLine("<i>Number of transacctional functions identified:</i> " +
			                         (TransformedUseCases.Count + TransformedControls.Count).ToString());
			stringBuilder.AppendLine("<br>");
			stringBuilder.AppendLine("<i>Number of data functions identified:</i> " + TransformedEntities.Count);
			stringBuilder.AppendLine("<br>");

			return stringBuilder.ToString();
		}

        /// <summary>
        /// Plain-text report; unlike the HTML one it adds hours and speed, and lists each item's
        /// ToString under its group with a quantity and a Ufp total.
        /// </summary>
        public override string ToString()
        {
            var stringBuilder = new StringBuilder();

            stringBuilder.AppendLine("Application name: " + app.Name);
			stringBuilder.AppendLine("Total size: " + Measure() + " UFP");
			stringBuilder.AppendLine("Total time: " + app.GetTime());
			stringBuilder.AppendLine("\nHours: " + HoursMeasuring());
			stringBuilder.AppendLine("Speed: " + Speed() + " UFP / Hour");
            stringBuilder.AppendLine("\nNumber of transacctional functions identified: " + (TransformedUseCases.Count + TransformedControls.Count).ToString());
            stringBuilder.AppendLine("Number of data functions identified: " + TransformedEntities.Count);
            stringBuilder.AppendLine("\n\nTransactional functions");
            foreach (var transformedUc in TransformedUseCases)
            {
                stringBuilder.AppendLine(transformedUc.ToString());
            }
            foreach (var transformedC in TransformedControls)
            {
                stringBuilder.AppendLine(transformedC.ToString());
            }
			
            stringBuilder.AppendLine("\nQuantity: " + (TransformedUseCases.Count + TransformedControls.Count).ToString());
			// This total adds Ufp values, not Measure results, so it is computed separately from
			// the Total size line.
			stringBuilder.AppendLine("Total: " + (GetTotalTransformedUseCase() + GetTotalTransformedControls()).ToString());
            stringBuilder.AppendLine("\n\nData functions");
            foreach (var transformedE in TransformedEntities)
            {
                stringBuilder.AppendLine(transformedE.ToString());
            }
            stringBuilder.AppendLine("\nQuantity: " + TransformedEntities.Count);
            stringBuilder.AppendLine("Total: " + GetTotalTransformedEntities());

            return stringBuilder.ToString();
        }
        
        /// <summary>
        /// One row per use case, then one per control, with each row's cells coming from the item's
        /// ToHtml; the closing row carries the item count in the fourth cell and the summed Ufp in
        /// the last.
        /// </summary>
        private string GetTransactionalFunctionsHtmlTable()
        {
            var stringBuilder = new StringBuilder();

            stringBuilder.AppendLine("<table border='1' cellpadding='5' cellspacing='5'>");
            stringBuilder.AppendLine("<tr><td>Name</td><td>Type</td><td>#DET</td><td>#FTR</td><td>UFP</td></tr>");
            foreach (var transformedUc in TransformedUseCases)
            {
                stringBuilder.Append("<tr>");
                stringBuilder.Append(transformedUc.ToHtml());
                stringBuilder.AppendLine("</tr>");
            }
            foreach (var transformedC in TransformedControls)
            {
                stringBuilder.Append("<tr>");
                stringBuilder.Append(transformedC.ToHtml());
                stringBuilder.AppendLine("</tr>");
            }
            stringBuilder.Append("<tr><td>Total</td><td></td><td></td><td>");
            stringBuilder.Append((TransformedUseCases.Count + TransformedControls.Count()).ToString());
            stringBuilder.AppendLine("</td><td>" + (GetTotalTransformedUseCase() + GetTotalTransformedControls()).ToString() + "</td></tr>");
            stringBuilder.AppendLine("</table>");

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Same layout as the transactional table but for entities, with #RET in place of #FTR.
        /// </summary>
        private string GetDataFunctionsHtmlTable()
        {
            var stringBuilder = new StringBuilder();

            stringBuilder.AppendLine("<table border='1' cellpadding='5' cellspacing='5'>");
            stringBuilder.AppendLine("<tr><td>Name</td><td>Type</td><td>#DET</td><td>#RET</td><td>UFP</td></tr>");
            foreach (var transformedE in TransformedEntities)
            {
                stringBuilder.Append("<tr>");
                stringBuilder.Append(transformedE.ToHtml());
                stringBuilder.AppendLine("</tr>");
            }
            stringBuilder.Append("<tr><td>Total</td><td></td><td></td><td>");
            stringBuilder.Append(TransformedEntities.Count);
            stringBuilder.AppendLine("</td><td>" + GetTotalTransformedEntities() + "</td></tr>");
            stringBuilder.AppendLine("</table>");

            return stringBuilder.ToString();
        }

	    /// <summary>
	    /// Each of these three helpers sums the Ufp property of one list; an empty list gives 0.
	    /// </summary>
	    private int GetTotalTransformedEntities()
        {
			return TransformedEntities.Sum(transformedEntity => transformedEntity.Ufp);
        }

        private int GetTotalTransformedUseCase()
        {
	        return TransformedUseCases.Sum(transformedUseCase => transformedUseCase.Ufp);
        }

		private int GetTotalTransformedControls()
		{
		    return TransformedControls.Sum(transformedControl => transformedControl.Ufp);
		}

		/// <summary>
		/// Converts App's clock fields into decimal hours; minutes are divided by 60 and seconds by
		/// 3600 in floating point so fractions survive. Example: 1 h 30 min 36 s gives 1 + 0.5 +
		/// 0.01 = 1.51.
		/// </summary>
		private double HoursMeasuring()
		{
			var minutes = (double)app.Minutes / 60;
			var seconds = (double)app.Seconds / 3600;
			var hours = (double)app.Hours;

			return hours + minutes + seconds;
		}

		/// <summary>
		/// The int total divided by double hours gives UFP per hour; 151 UFP over 1.51 hours gives
		/// 100.
		/// </summary>
		private double Speed()
		{
			return Measure() / HoursMeasuring();
		}
    }
}
