/*
 * Sums the COSMIC sizes of the functional processes added to an application and reports them with
 * the application's elapsed time and a size-per-hour rate. Callers add processes through
 * addFunctionalProcess, then call Measure or one of three renderers: plain text from ToString, a
 * tab-separated file from ExportAsXls, or an HTML page from ToHtml. Every renderer recomputes the
 * total through Measure on each call, and the text and file renderers call Sort on each process
 * before writing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Asistente.Model.Representation;
using Asistente.Model.General;
using System.IO;
using System.Globalization;

namespace Asistente.Model.COSMIC
{
    public class CosmicModel : IMeasurable
    {
        /// <summary>
        /// Processes are kept in the order they were added, with no duplicate check, so adding one
        /// twice counts its size twice.
        /// </summary>
        private List<FunctionalProcess> appProcess;
        private Representation.Application app;

        /// <summary>
        /// The application supplies the name and the hours, minutes and seconds that every renderer
        /// uses; it must not be null, since the renderers read it without a check.
        /// </summary>
        public CosmicModel(Representation.Application app)
        {
            appProcess = new List<FunctionalProcess>();
            this.app = app;
        }

        public void addFunctionalProcess(FunctionalProcess fP)
        {
            appProcess.Add(fP);
        }
        /// <summary>
        /// Adds up each process's own Measure; with no processes the result is 0.
        /// </summary>
        public int Measure()
        {
            int result = 0;

            foreach (FunctionalProcess function in appProcess)
            {
                result += function.Measure();
            }

            return result;
        }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();

            builder.AppendLine("Application Name: " + this.app.Name);
            builder.AppendLine("Total size: " + this.Measure());
            
            // The elapsed time prints as hours, then minutes and seconds of two digits; hours may
            // pass 23. For example, 1, 5, 9 prints as 1:05:09.
            TimeSpan time = new TimeSpan(app.Hours, app.Minutes, app.Seconds);
            builder.AppendLine("Elapsed time: " + (int)time.TotalHours + time.ToString(@"\:mm\:ss"));
            builder.AppendLine("Mesurement average: " + this.MeasurementAverage() + "\n");

            builder.AppendLine("Number of Functional Process found: " + appProcess.Count);
            builder.AppendLine("Details: ");

            foreach (FunctionalProcess functional in appProcess)
            {
                functional.Sort();
                builder.AppendLine("\tFunctional Process: " + functional.Name +" Size: "+ functional.Measure());
                builder.AppendLine(functional.ToString());
            }

            return builder.ToString();
        }

        public void ExportAsXls(String fileName)
        {
            try
            {
                // StreamWriter creates the file or overwrites an existing one, and it writes plain
                // text with tabs between label and value rather than a binary spreadsheet.
                using (StreamWriter excel = new StreamWriter(fileName))
                {
                    excel.WriteLine("Application Name: " + "\t" + this.app.Name);
                
                    TimeSpan time = new TimeSpan(app.Hours, app.Minutes, app.Seconds);
                    excel.WriteLine("Elapsed time: " + "\t" + (int)time.TotalHours + time.ToString(@"\:mm\:ss"));

                    excel.WriteLine("Total size: " + "\t" + this.Measure());
                    excel.WriteLine("Mesurement average: " + "\t" + this.MeasurementAverage() + "\n");
               
                    excel.WriteLine("Number of Functional Process found: " + "\t" + appProcess.Count);
                    excel.WriteLine("\nSummary: ");
                
                    foreach (FunctionalProcess function in appProcess)
                    {
                        function.Sort();
                        excel.WriteLine("Functional Process: " + "\t" + function.Name +"\t Size: "+ function.Measure());
                        excel.WriteLine(function.ToString());
                    }
                }
            }

            catch (Exception ex)
            {
                // Any failure here, including one from a process's Measure or ToString, is
                // rethrown as an IOException that carries the original as its inner exception.
                throw new IOException("The COSMIC summary could not be exported to " + fileName + ".", ex);
            }

        }

        public string ToHtml()
        {
            StringBuilder builder = new StringBuilder();

            builder.AppendLine("<head>");
            builder.AppendLine("<b><font size='5' color='#0000A0'>COSMIC Measurement Summary</font></b>");
            builder.AppendLine("<br>");
            builder.AppendLine("<b><i><font size='4' color='#0000A0'> " + app.Name + "</font></i></b>");
            builder.AppendLine("<br>");
            builder.AppendLine("<br>");
            builder.AppendLine("Total size: " + this.Measure() + " CFP");
            builder.AppendLine("<br>");

            TimeSpan time = new TimeSpan(app.Hours, app.Minutes, app.Seconds);
            builder.AppendLine("Elapsed time: " + (int)time.TotalHours + time.ToString(@"\:mm\:ss"));
            builder.AppendLine("</br>");

            builder.AppendLine("<br>");
            builder.AppendLine("Mesurement average:  " + this.MeasurementAverage());
            
            builder.AppendLine("</br>");

            builder.AppendLine("</head>");

            builder.AppendLine("<body>");
            
            builder.AppendLine("<br>");
            builder.AppendLine("<i>Number of Functional Process Found:</i> " + appProcess.Count);
            builder.AppendLine("</br>");

            builder.AppendLine("<br>");
            // The summary table has one row per process with its name and size; unlike ToString
            // and ExportAsXls, this method never calls Sort.
            builder.AppendLine("<table border='1' cellpadding='5' cellspacing='5'>");

            builder.AppendLine("<tr><td><b>Functional Process</b></td><td><b>Size</b></td></tr>");

            foreach (FunctionalProcess function in appProcess)
            {
                builder.AppendLine("<tr>");
                builder.AppendLine("<td>" + function.Name + "</td>" + "<td>" + function.Measure() + "</td>");
                builder.AppendLine("</tr>");
            }

            builder.AppendLine("</br>" + "</table>");

            builder.AppendLine("<br>" + "</br>");

            builder.AppendLine("<br>");
            builder.AppendLine("Details:");
            builder.AppendLine("</br>");

            builder.AppendLine("<br>");
            builder.AppendLine("<table border='1' cellpadding='5' cellspacing='5'>"); 

            // This is the header row of the details table; its columns are filled by the rows that
            // each process's ToHtml returns.
            builder.AppendLine("<tr><td>" + "<br>" + "<b>Functional Process</b>" + "</br>" + "</td>" + "<td>" + "<br>" + "<b>Move Type: </b>" + "</br>" + "</td>" + "<td>" + "<br>" + "<b>Interest Object</b>" + "</br>" + "</td>" + "</tr>");

            // function.ToHtml supplies the rows of each process; this loop opens the first and
            // closes the last.
            foreach (FunctionalProcess function in appProcess)
            {
                builder.Append("<tr>");
                builder.Append(function.ToHtml());
                builder.AppendLine("</tr>");
            }
            builder.AppendLine("</br>" + "</table>");
            builder.AppendLine("</body>");

            return builder.ToString();
        }
        /// <summary>
        /// Returns the size per hour of elapsed time. For 2 hours, 30 minutes and 0 seconds, time
        /// is 2.5, so a total of 50 gives 20.
        /// </summary>
        private double MeasurementAverage()
        {
            double minutes = this.app.Minutes / 60.0;
            double seconds = this.app.Seconds / 3600.0;
            double hours = this.app.Hours;

            double time = hours + minutes + seconds;
            // Measure is an int but time is a double, so this is floating-point division: a zero
            // elapsed time gives Infinity, or NaN when the total is also 0, instead of throwing.
            double result = Measure() / time;
            return result;
        }

    }
}
