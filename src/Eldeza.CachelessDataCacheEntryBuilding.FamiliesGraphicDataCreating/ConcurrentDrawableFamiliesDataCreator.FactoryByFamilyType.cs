using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating
{
    internal sealed partial class ConcurrentDrawableFamiliesDataCreator
    {
        /// <summary>
        /// A creator registered for one of the family's interfaces wins; otherwise the data is defined by
        /// the family's predefined drawable facade alone.
        /// </summary>
        private CacheEntryFactory CreateFactoryByFamilyType(Type familyType)
        {
            var familyInterfaces = familyType.GetInterfaces();

            foreach (var familyInterface in familyInterfaces)
            {
                if (_drawableFamilyDataCreators.TryGetValue(familyInterface, out var creator))
                {
                    return creator.Create;
                }
            }

            var facadeInterface = familyInterfaces.FirstOrDefault(type => typeof(IDrawable).IsAssignableFrom(type) && HasPredefinedFamilyAttribute(type))
                                  ?? throw new InvalidOperationException($"Unsupported type: {familyType}");

            return (CacheEntryFactory)CreateFamilyCacheEntryFactoryMethodInfo.MakeGenericMethod(facadeInterface).Invoke(null, null)!;
        }
    }
}
