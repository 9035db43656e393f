/*
 * Names the thing a COSMIC data movement refers to; the converter builds one per movement from
 * entity, panel, control or use-case names.
 */
namespace Asistente.Model.COSMIC
{
    /// <summary>
    /// Object of interest moved by a data movement
    /// </summary>
    public class InterestObject
    {
        private string name;

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public InterestObject(string objectName)
        {
            Name = objectName;
        }

        /// <summary>
        /// Ordinal, case-sensitive comparison of the stored name against a plain string.
        /// </summary>
        public bool Equals(string otherName)
        {
            return name.Equals(otherName);
        }
    }
}
