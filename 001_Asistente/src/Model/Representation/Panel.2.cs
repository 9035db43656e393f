using System.Collections.Generic;

namespace Asistente.Model.Representation
{
    /// <summary>
    /// Base for panels bound to one entity. The cascade list starts empty, so callers and Clone can
    /// add to it without a null check.
    /// </summary>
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
    }

	public class Grid : EditablePanel
	{
		/// <summary>
		/// The lists are new, but their items are added as they stand, not cloned. The copy points
		/// at the same Entity, cascade entities and controls.
		/// </summary>
		public override Panel Clone()
		{
			var grid = new Grid();
			grid.Name = Name;
			grid.Entity = Entity;

			foreach (var updateEntity in UpdatesDeletesCascade)
			{
				grid.UpdatesDeletesCascade.Add(updateEntity);
			}

			foreach (var control in Controls)
			{
				grid.Controls.Add(control);
			}

			return grid;
		}
	}
}
