/*
 * Describes a panel control with a name, a pattern, a quantity and an optional data group, and
 * converts it for IFPUG counting. ConvertToIfpugModel wraps the control in an EQ transactional
 * function that is given 2 DETs and one FTR for each entity the data group references. It then
 * adds that function to the model it was given and returns the same model.
 */
using Asistente.Model.General;
using Asistente.Model.IFPUG;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Asistente.Model.Representation
{
    public class Control : IElement
    {
        int quantity;
        public int Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Display text only. It is kept out of XML serialization, so it is neither written nor
        /// read back.
        /// </summary>
        [XmlIgnore]
        public string LongName
        {
            get { return Name + " :" + ControlPattern + " (" + Quantity + ")"; }
        }

        ControlPattern controlPattern;
        public ControlPattern ControlPattern
        {
            get { return controlPattern; }
            set { controlPattern = value; }
        }

        DataGroup dataGroup;
        public DataGroup DataGroup
        {
            get { return dataGroup; }
            set { dataGroup = value; }
        }

        public IMeasurable ConvertToIfpugModel(IfpugModel ifpugModel)
        {
            // This runs for every control whatever its pattern, so each one adds one EQ function
            // to the model.
            TransformedControl ifpugControl= new TransformedControl{ Control = this, TransactionalFunction = {Type = TransactionalFunctionType.Eq}};
            ifpugControl.AddDet(GetDets());
            ifpugControl.AddFtr(GetFtrs());
            ifpugModel.Add(ifpugControl);
            return ifpugModel;
        }

        private int GetFtrs()
        {
            return CountReferencedEntities();
        }

        private int GetDets()
        {
            // A fixed DET count, regardless of the control's data group or quantity.
            return 2;
        }

        /// <summary>
        /// Returns 0 with no data group, the size of UsedEntities for a query, and 1 for any other
        /// data group.
        /// </summary>
        private int CountReferencedEntities()
        {
            List<Entity> usedEntities = new List<Entity>();
            if (DataGroup != null)
            { 
                // Compares exact runtime types, so only an object whose type is Query itself takes
                // this branch. A subclass of Query would be counted as a single entity.
                if (DataGroup.GetType()==typeof(Query))
                {
                    Query q = DataGroup as Query;
                    if (q!=null)
                        usedEntities.AddRange(q.UsedEntities);
                }
                else
                {
                    // An `as` cast that fails still adds a null entry, so any non-query data group
                    // counts as one.
                    usedEntities.Add(DataGroup as Entity);
                }
            }
            return usedEntities.Count;
        }
    }
}
