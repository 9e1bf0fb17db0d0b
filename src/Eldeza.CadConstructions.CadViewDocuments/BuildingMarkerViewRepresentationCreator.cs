/*
 * Binds the generic construction marker creator to INewBuilding, so building markers are drawn as
 * the shared coordinate-axes marker; the class adds no behaviour and only forwards its two
 * dependencies to the base class.
 */
using Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.EventBroker;
using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadConstructions.CadViewDocuments;

/// <summary>
/// Unlike the section, level, site and custom creators, this one also carries the interceptor proxy
/// attribute.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
[InterceptorProxy]
internal sealed class BuildingMarkerViewRepresentationCreator : ConstructionMarkerViewRepresentationCreator<INewBuilding>
{
	public BuildingMarkerViewRepresentationCreator(
		IConcurrentEventPublisher eventPublisher,
		IConcurrentGraphicSymbolScalingMatrixCalculator scalingMatrixCalculator)
	: base(eventPublisher, scalingMatrixCalculator)
	{
		Guard.ThrowIf.Argument.IsNull(eventPublisher);
		Guard.ThrowIf.Argument.IsNull(scalingMatrixCalculator);
	}
}
