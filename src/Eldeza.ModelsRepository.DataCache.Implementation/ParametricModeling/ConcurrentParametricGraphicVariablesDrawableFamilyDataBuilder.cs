/*
 * Supplies drawable family data for the IParametricGraphic facade. Given a family id, it looks up
 * the predefined family on a read connection and asks the cache controller for that family's entry
 * with forceUpdate set, returning null when no predefined family has that id.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation.ParametricModeling
{
    using System;

    using Eldeza.Core.Container.Attributes;
    using Eldeza.Core.Container.LifetimeScopes;
    using Eldeza.ModelsRepository.BasicData;
    using Eldeza.ModelsRepository.Connection;
    using Eldeza.ModelsRepository.DataCache.GraphicRepresentation;
    using Eldeza.ModelsRepository.DataProvider;
    using Eldeza.ModelsRepository.PredefinedFamilies;
    using Eldeza.ModelsRepository.Products;

    /// <summary>
    ///     <b>Concurrent</b> variant of <see cref="ISpecificPredefinedDrawableFamilyDataBuilder" />.
    /// </summary>
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentParametricGraphicVariablesDrawableFamilyDataBuilder
        : ISpecificPredefinedDrawableFamilyDataBuilder
    {
        private readonly IConcurrentRepository _repository;
        private readonly IConcurrentParametricGraphicCacheController _parametricGraphicCacheController;

        /// <summary>
        ///     Creates <see cref="ConcurrentParametricGraphicVariablesDrawableFamilyDataBuilder" />.
        /// </summary>
        public ConcurrentParametricGraphicVariablesDrawableFamilyDataBuilder(
            IConcurrentRepository repository,
            IConcurrentParametricGraphicCacheController parametricGraphicCacheController)
        {
            Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
            Guard.ThrowIf.Argument.IsNull(parametricGraphicCacheController, nameof(parametricGraphicCacheController));

            _repository = repository;
            _parametricGraphicCacheController = parametricGraphicCacheController;
        }


        public IDataCacheEntry<IDrawableFamilyData>? GetOrAddDataCacheEntry(FamilyId familyId)
        {
            using IRepositoryReadConnection readConnection = _repository.ReadConnection(true);

            // The read connection is disposed only when the method returns, so the controller call
            // below also runs while it is open; an unknown id returns null without touching the
            // cache.
            if (!readConnection.TryGetPredefinedFamily(familyId, out var predefinedFamily))
            {
                return null;
            }

            // forceUpdate is always true here and reaches the controller unchanged, and its entry
            // is returned as given.
            return _parametricGraphicCacheController.GetOrAddDataCacheEntry(predefinedFamily, true);
        }

        public Type FacadeType => typeof(IParametricGraphic);
    }
}
