/*
 * Builds ModelState instances for a given model id, giving each one the schema and field factory
 * injected here.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Fields;

namespace Eldeza.Collaboration.Core.State
{
    [InstancePerRequest(typeof(IDataProviderLifetimeTag))]
    internal sealed class ModelStateFactory : IModelStateFactory
    {
        private readonly IConcurrentRepositoryDataSchema _dataSchema;
        private readonly IFieldFactory _fieldFactory;

        public ModelStateFactory(IConcurrentRepositoryDataSchema dataSchema, IFieldFactory fieldFactory)
        {
            Guard.ThrowIf.Argument.IsNull(dataSchema);
            Guard.ThrowIf.Argument.IsNull(fieldFactory);

            _dataSchema = dataSchema;
            _fieldFactory = fieldFactory;
        }

        /// <summary>
        /// Each call returns a new ModelState with no objects and no root set yet.
        /// </summary>
        public ModelState Create(ModelId modelId) => new(modelId, _dataSchema, _fieldFactory);
    }
}
