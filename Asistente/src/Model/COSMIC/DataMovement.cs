using System;
using System.Linq;
using System.Text;
using Asistente.Model.General;

namespace Asistente.Model.COSMIC
{
    /// <summary>
    /// Represents the transference of data between the internal and external layers
    /// </summary>
    public class DataMovement : IMeasurable
    {
        /// DataMovement fields

        InterestObject _interestObject;
        DataMovementType _type;

        // DataMovement Properties

        /// <summary>
        /// The InterestObject to wich pointed the movement
        /// </summary>
        public InterestObject InterestObject
        {
            get { return _interestObject; }
            set { _interestObject = value; }
        }


        /// <summary>
        /// Can only be the value of an Entry, Exit, Read or Write
        /// </summary>
        public DataMovementType Type
        {
            get { return _type; }
            set { _type = value; }
        }
        

        // Constructors


        /// <summary>
        /// Initializes a new instance of the DataMovement class.
        /// </summary>
        /// <param name="type">Entry, Exit, Read or Write</param>
        /// <param name="io"> Interes Object</param>
        public DataMovement(DataMovementType type, InterestObject io)
        {
            // The interest object is stored as given and is not checked for null here.
            Type = type;
            InterestObject = io;
        }

        // Methods

        /// <summary>
        /// Measures a "cfp"
        /// </summary>
        public int Measure()
        {
            // Each of the four movement types scores exactly 1 cfp, so a process's size equals its
            // number of movements. Any other type value stays at 0 and adds nothing.
            int result = 0;
            switch (Type)
            {
                case DataMovementType.Entry:
                    result = 1;
                    break;
                case DataMovementType.Exit:
                    result = 1;
                    break;
                case DataMovementType.Read:
                    result = 1;
                    break;
                case DataMovementType.Write:
                    result = 1;
                    break;
                default:
                    break;
            };

            return result;
        }

        /// <summary>
        /// Emits two HTML table cells, type then object name, for embedding in a report row.
        /// InterestObject must be set, or reading its Name throws.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<td>");
            sb.Append(this.Type);
            sb.Append("</td>");
            sb.Append("<td>");
            sb.Append(InterestObject.Name);
            sb.Append("</td>");
            return sb.ToString();
        }
    }
}
