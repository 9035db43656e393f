/*
 * Adds to a panel an entity and a list of entities named for cascading updates and deletes. It
 * gives Grid, Form and Filter a Clone that copies these into a new instance of the same type
 * through one shared helper.
 */
using System.Collections.Generic;

namespace Asistente.Model.Representation
{
    public abstract class EditablePanel : Panel
    {
		private Entity entity;
		private List<Entity> updatesDeletesCascade;

		public Entity Entity
		{
			get { return entity; }
			set { entity = value; }
		}

		public List<Entity> UpdatesDeletesCascade
		{
			get { return updatesDeletesCascade; }
			set { updatesDeletesCascade = value; }
		}

		public EditablePanel()
		{
			updatesDeletesCascade = new List<Entity>();
		}

		/// <summary>
		/// Shallow copy: the target keeps its own cascade list from its constructor, but it
		/// receives the same Entity and control objects, not copies.
		/// </summary>
		protected Panel CloneInto(EditablePanel panel)
		{
			panel.Name = Name;
			panel.Entity = Entity;

			foreach (var updateEntity in UpdatesDeletesCascade)
			{
				panel.UpdatesDeletesCascade.Add(updateEntity);
			}

			foreach (var control in Controls)
			{
				panel.Controls.Add(control);
			}

			return panel;
		}
    }

	public class Grid : EditablePanel
	{
		public override Panel Clone()
		{
			return CloneInto(new Grid());
		}
	}

	/// <summary>
	/// Edits one record of its entity.
	/// </summary>
	public class Form : EditablePanel
	{
		public override Panel Clone()
		{
			return CloneInto(new Form());
		}
	}

	/// <summary>
	/// Takes the values that select records of its entity.
	/// </summary>
	public class Filter : EditablePanel
	{
		public override Panel Clone()
		{
			return CloneInto(new Filter());
		}
	}
}
