/*
 * Builds drawable family data for element graphic symbols. It passes the cache access for
 * IElementGraphicSymbolData to the generic predefined-family builder base and checks it for null.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.Bim.CacheControllers.GraphicRepresentation;

/// <summary>
/// The container lifetime is declared here and tied to IProjectLifetimeTag.
/// </summary>
[InstancePerRequest(typeof (IProjectLifetimeTag))]
internal sealed class ElementGraphicSymbolFamilyGraphicDataBuilder : SpecificPredefinedDrawableFamilyDataBuilder<IElementGraphicSymbol, IElementGraphicSymbolData>
{
	public ElementGraphicSymbolFamilyGraphicDataBuilder(IConcurrentCacheAccess<IElementGraphicSymbolData> graphicDataCacheAccess) : base(graphicDataCacheAccess)
	{
		// This check runs only after the base constructor has already been called with the same
		// argument.
		Guard.ThrowIf.Argument.IsNull(graphicDataCacheAccess!);
	}
}
