/*
 * Binds the generic predefined drawable family builder to table references and their table
 * reference data, reading that graphic data through the concurrent cache access passed to the base
 * class; the attribute ties each instance to the project lifetime scope.
 */
namespace Eldeza.Bim.CacheControllers.Tables;

using Eldeza.Bim.CacheControllers.GraphicRepresentation;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataCache.Tables;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class TableReferenceDrawableFamilyDataBuilder :
    SpecificPredefinedDrawableFamilyDataBuilder<ITableReference, ITableReferenceData>
{
    public TableReferenceDrawableFamilyDataBuilder(
        IConcurrentCacheAccess<ITableReferenceData> graphicDataCacheAccess)
        : base (graphicDataCacheAccess)
    {
        // This check runs only after the base constructor has already received the value.
        Guard.ThrowIf.Argument.IsNull(graphicDataCacheAccess);
    }
}
