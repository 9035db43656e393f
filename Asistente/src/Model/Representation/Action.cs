/*
 * Pairs a name with a use case; Clone is shallow, so the copy shares the same UseCase object.
 */
using System;
using Asistente.Model.General;

namespace Asistente.Model.Representation
{
    public class Action: IElement
    {
        public String Name { get; set; }

        public UseCase UseCase { get; set; }

        public Action Clone()
        {
            return (Action)this.MemberwiseClone();
        }
    }
}
