/*
 * Holds the entities offered for multiple selection; PopulateEntities copies an application's
 * entities into it with every checkbox cleared.
 */
using System.Collections.ObjectModel;

using Asistente.Model.Representation;

namespace Asistente
{
    public class MultipleEntitySelectionViewModel
    {
        private Collection<Entity> entities;

        public Collection<Entity> Entities
        {
            get { return entities; }
            set { entities = value; }
        }

        public MultipleEntitySelectionViewModel()
        {
            Entities = new Collection<Entity>();
        }

        public void PopulateEntities(Application app)
        {
            // The list is not cleared first, so a second call appends the same entities again.
            foreach (Entity ent in app.Entities)
            {
                ent.IsChecked = false;
                this.Entities.Add(ent);
            }
        }
    }
}
