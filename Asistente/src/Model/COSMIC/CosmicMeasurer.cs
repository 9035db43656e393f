/*
 * Converts an application representation into a COSMIC model once, at construction, then answers
 * each Measure call by delegating to that stored model.
 */
using System;
using Asistente.Model.Representation;

namespace Asistente.Model.COSMIC
{
    class CosmicMeasurer
    {
        private CosmicModel measurementModel;

        public CosmicMeasurer(Asistente.Model.Representation.Application app)
        {
            this.measurementModel = CosmicConverter.Instance.Convert(app);
        }

        public int Measure()
        {
            return this.measurementModel.Measure();
        }
    }
}
