/*
 * Specializes the generic predefined drawable family data builder for view clip references. It
 * hands the base class the concurrent cache of clip reference data, and all building behaviour
 * comes from that base.
 */
using Eldeza.Bim.CacheControllers.GraphicRepresentation;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.DataCache.ViewReferences;

namespace Eldeza.Bim.CacheControllers.ViewReferences;

/// <summary>
/// The container lifetime is set through this attribute and keyed to the project lifetime tag.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ViewClipReferenceDrawableFamilyDataBuilder : SpecificPredefinedDrawableFamilyDataBuilder<IViewClipReference, IViewClipReferenceData>
{
    public ViewClipReferenceDrawableFamilyDataBuilder(IConcurrentCacheAccess<IViewClipReferenceData> graphicDataCacheAccess)
        : base(graphicDataCacheAccess)
    {
        Guard.ThrowIf.Argument.IsNull(graphicDataCacheAccess, nameof(graphicDataCacheAccess));
    }
}
