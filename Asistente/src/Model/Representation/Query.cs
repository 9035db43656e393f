/*
 * Names a data group after the entities it uses and prints them.
 */
using System.Collections.Generic;
using System.Linq;

namespace Asistente.Model.Representation
{
	public class Query : DataGroup
	{
		private List<Entity> usedEntities;

		public List<Entity> UsedEntities
		{
			get { return usedEntities; }
			set { usedEntities = value; }
		}

		public Query()
		{
		}

		public Query(List<Entity> entities)
		{
			UsedEntities = entities;
			Name = getName(entities);
		}

		/// <summary>
		/// Joins names with " - ", so Customer and Order give "Customer - Order"; the list needs at
		/// least one entity, or entities[0] throws.
		/// </summary>
		private string getName(List<Entity> entities)
		{
			var aux = entities[0].Name;

			for (var i = 1; i <= entities.Count - 1; i++)
			{
				aux = aux + " - " + entities[i].Name;
			}
			return aux;
		}

		public override string ToString()
		{
			return UsedEntities.Aggregate("", (current, entity) => current + " " + entity.Name);
		}
	}
}
