/*
 * Holds a named list of data movements, each pairing a movement kind (entry, exit, read or write)
 * with an interest object. The four Add methods build a movement of their kind and send it through
 * a duplicate check, which may drop it before it is stored. Measure adds up each stored movement's
 * own measure, so a rejected movement never counts toward the size. Sort rebuilds the list grouped
 * by kind, and ToString and ToHtml both render the list in its current order.
 */
using Asistente.Model.General;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Asistente.Model.COSMIC
{
    public class FunctionalProcess : IMeasurable
    {
        /// <summary>
        /// Movements in the order they were accepted until Sort replaces the list. The constructor
        /// creates it empty.
        /// </summary>
        List<DataMovement> movements;

        string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public FunctionalProcess(string name)
        {
            this.name = name;
            movements = new List<DataMovement>();
        }

        /// <summary>
        /// Drops any movement that isIncluded reports as already covered, without raising an error,
        /// so the Add methods can be called repeatedly for the same object.
        /// </summary>
        private void addMovement(DataMovement dm)
        {
            if (!isIncluded(dm))
            {
                movements.Add(dm);
            }
        }

        public void AddEntryMovement(InterestObject io)
        {
            DataMovement entry = new DataMovement(DataMovementType.Entry, io);
            addMovement(entry);
        }

        public void AddExitMovement(InterestObject io)
        {
            DataMovement exit = new DataMovement(DataMovementType.Exit, io);
            addMovement(exit);
        }

        public void AddReadMovement(InterestObject io)
        {
            DataMovement read = new DataMovement(DataMovementType.Read, io);
            addMovement(read);
        }

        public void AddWriteMovement(InterestObject io)
        {
            DataMovement write = new DataMovement(DataMovementType.Write, io);
            addMovement(write);
        }

        /// <summary>
        /// Totals each movement's own Measure, so an empty process measures 0.
        /// </summary>
        public int Measure()
        {
            int size = 0;
            foreach (DataMovement dm in movements)
            {
                size+=dm.Measure();
            }
            return size;
        }

        /// <summary>
        /// A new movement is only compared with stored movements of the same kind, so an Entry and
        /// an Exit of the same object are both kept.
        /// </summary>
        private bool isIncluded(DataMovement dm)
        {
            string[] originalEntity = dm.InterestObject.Name.Split('-');
            foreach (DataMovement movement in movements)
            {
                if (movement.Type==dm.Type)
                {

                    // Entries and exits count as duplicates only when the whole interest object
                    // names match exactly.
                    if (movement.Type==DataMovementType.Entry || movement.Type==DataMovementType.Exit)
                    {
                        if (movement.InterestObject.Name.Equals(dm.InterestObject.Name))
                            return true;
                    }

                    // Reads and writes match on any shared part of a hyphen-separated name,
                    // compared after trimming. Example: a stored Read of "Client - Order" splits
                    // into "Client " and " Order", and a new Read of "Order" matches the trimmed "
                    // Order", so it is not added.
                    if (movement.Type == DataMovementType.Read || movement.Type == DataMovementType.Write)
                    {
                        string[] inclusorEntity = movement.InterestObject.Name.Split('-');
                        foreach (string name in inclusorEntity)
                        {
                            foreach (string originalName in originalEntity)
                            {
                                if (name.Trim().Equals(originalName.Trim()))
                                    return true;
                            }
                        }
                    }

                }
            }
            return false;
        }

        public override string ToString()
        {
            // The text starts with a tab, and each movement line ends with a newline and a tab, so
            // the result ends with a trailing tab.
            string result = "\t";
            foreach (var movement in movements)
            {
                result += "\tMove: "+movement.Type+" - Interest Object: "+movement.InterestObject.Name+"\n\t";
            }
            return result;
        }

        /// <summary>
        /// Writes the name cell, then one row per movement under an empty name cell. The caller
        /// opens the first row and closes the last. Rows follow the current list order, so
        /// calling Sort first groups them by type.
        /// </summary>
        public string ToHtml()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<td>");
            sb.AppendLine(Name);
            sb.Append("</td>");
            foreach (var movement in movements)
            {
                sb.Append("</tr>");
                sb.Append("<tr><td></td>");
                sb.AppendLine(movement.ToString());
            }
            return sb.ToString();
        }

        /// <summary>
        /// Rebuilds the list so that kinds appear in the order entries, exits, reads, writes.
        /// Movements of the same kind keep their relative order.
        /// </summary>
        public void Sort()
        {
            List<DataMovement> entries = new List<DataMovement>();
            List<DataMovement> exits = new List<DataMovement>();
            List<DataMovement> reads = new List<DataMovement>();
            List<DataMovement> writes = new List<DataMovement>();

            foreach (DataMovement dm in movements)
            {
                if (dm.Type == DataMovementType.Entry) entries.Add(dm);
                else if (dm.Type == DataMovementType.Exit) exits.Add(dm);
                else if (dm.Type == DataMovementType.Read) reads.Add(dm);
                else if (dm.Type == DataMovementType.Write) writes.Add(dm);
            }
            // The entries list becomes the result, so exits, reads and writes are appended after
            // it in that order.
            entries.AddRange(exits);
            entries.AddRange(reads);
            entries.AddRange(writes);
            this.movements = entries;
        }
    }
}
