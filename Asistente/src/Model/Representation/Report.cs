/*
 * Clone builds a new Report with this one's name, data group and controls; the controls are added
 * to it, not cloned.
 */
using System.Windows;

namespace Asistente.Model.Representation
{
    public class Report: ReadOnlyPanel	
	{
        public override Panel Clone()
        {
            Report newPanel = new Report();
            newPanel.Name = this.Name;
            newPanel.DataGroup = this.DataGroup;
            foreach (Control c in Controls)
            {
                newPanel.Controls.Add(c);
            }
            return newPanel;
        }
	}
}
