/*
 * Creates drawable family data entries that hold their data directly, choosing a factory for each
 * concrete family type. Create looks up a CacheEntryFactory for the family's runtime type in a
 * concurrent dictionary and builds it through the stored creator delegate on first use. It then
 * calls that factory with the family and the read connection. The creators passed in at
 * construction are indexed by the family interface type each one reports.
 */
using System.Collections.Concurrent;
using System.Reflection;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed partial class ConcurrentDrawableFamiliesDataCreator : IConcurrentDrawableFamiliesDataCreator
    {
        /// <summary>
        /// A single signature lets factories closed over different facade types share one
        /// dictionary.
        /// </summary>
        private delegate IDataCacheEntry<IDrawableFamilyData> CacheEntryFactory(
            IDrawable family,
            IRepositoryReadAccess readConnection);

        private const BindingFlags BindingAttr = BindingFlags.Static | BindingFlags.NonPublic;
        /// <summary>
        /// Handle to the generic static non-public factory method below; if the lookup finds
        /// nothing, type initialization fails with ArgumentNullException.
        /// </summary>
        private static readonly MethodInfo CreateFamilyCacheEntryFactoryMethodInfo =
            typeof(ConcurrentDrawableFamiliesDataCreator).GetMethod(nameof(CreateFamilyCacheEntryFactory), BindingAttr)
            ?? throw new ArgumentNullException(nameof(CreateFamilyCacheEntryFactoryMethodInfo));

        private static readonly Func<Type, bool> HasPredefinedFamilyAttribute =
            type => type.CustomAttributes.Any(data =>
                data.AttributeType == typeof(PredefinedFamilyAttribute));

        private readonly Func<Type, CacheEntryFactory> _cacheEntryFactoryCreator;
        private readonly ConstantDictionary<Type, IDrawableFamilyDataCreator> _drawableFamilyDataCreators;
        /// <summary>
        /// Filled lazily with one entry per concrete family type; under contention GetOrAdd may run
        /// the creator more than once for the same type, but only one result is kept.
        /// </summary>
        private readonly ConcurrentDictionary<Type, CacheEntryFactory> _cacheEntryFactories = new ();

        public ConcurrentDrawableFamiliesDataCreator(
            IReadOnlyList<IDrawableFamilyDataCreator> drawableFamilyDataCreators)
        {
            Guard.ThrowIf.Argument.IsNull(drawableFamilyDataCreators);

            _drawableFamilyDataCreators = drawableFamilyDataCreators.ToConstantDictionary(
                creator => creator.FamilyInterfaceType);

            // Kept in a field so every GetOrAdd call reuses the same delegate instance.
            _cacheEntryFactoryCreator = CreateFactoryByFamilyType;
        }

        public IDataCacheEntry<IDrawableFamilyData> Create(
            IDrawable family,
            IRepositoryReadAccess readConnection)
        {
            Guard.ThrowIf.Argument.IsNull(readConnection);
            Guard.ThrowIf.Argument.IsNull(family);

            return _cacheEntryFactories.GetOrAdd(family.GetType(), _cacheEntryFactoryCreator)(
                family, readConnection);
        }

        private static CacheEntryFactory CreateFamilyCacheEntryFactory<TDrawableFacade>()
            where TDrawableFacade : class, IDrawable
        {
            // The read connection is ignored, and the cast throws InvalidCastException if the
            // family does not implement TDrawableFacade; the family is wrapped by its own id,
            // paired with an empty list and keyed again by the family id.
            return (family, _) =>
            {
                var drawableFamilyData = CreateFamilyData(CachelessDataCacheEntry.FromFamily((TDrawableFacade)family));
                return CachelessDataCacheEntry.FromData(family.FamilyId.AsUntyped(), drawableFamilyData);
            };
        }

        private static IDrawableFamilyDataDefinedByFacade<TDrawableFacade> CreateFamilyData<TDrawableFacade>(
            IDataCacheEntry<TDrawableFacade> cacheEntry)
            where TDrawableFacade : class, IDrawable
        {
            return new DrawableFamilyDataDefinedByFacade<TDrawableFacade>([], cacheEntry);
        }
    }
}
