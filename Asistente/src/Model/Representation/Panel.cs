/*
 * Abstract base for panels, each holding an ordered collection of controls. The NewControl
 * overloads create a control, name it through Numerator, append it and return it so callers can
 * keep configuring it. Clone is left to each subclass.
 */
using System;
using System.Collections.ObjectModel;
using Asistente.Model.General;
using Asistente.Managers;

namespace Asistente.Model.Representation
{
    public abstract class Panel:Element, IElement
    {
        Collection<Control> controls;

        public abstract Panel Clone();

        public String Name { get; set; }

        public Collection<Control> Controls 
        {
            get { return controls; }
            set { this.controls = value; }
        }

        public Panel()
        {
            controls = new Collection<Control>();
        }

        public Control NewControl(ControlPattern pattern, int quantity)
        {            
            // Quantity is stored as passed, while the parameterless overload below sets it to 1
            // and sets no pattern.
            Control control = new Control { Name = Numerator.Instance.GetName(typeof(Control)), ControlPattern = pattern, Quantity = quantity };
            Controls.Add(control);
            return control;            
        }

        public Control NewControl()
        {
            Control control = new Control();
            control.Name = Numerator.Instance.GetName(control.GetType());
            control.Quantity = 1;
            Controls.Add(control);
            return control;
        }
    }
}
