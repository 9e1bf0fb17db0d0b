/*
 * A view representation whose nested descendants are addressed by GsMarker. Lookups run from a
 * marker to a descendant id or object, and from a descendant id back to its marker, each as a bool
 * Try method. Two methods list related markers as ConstantList.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadViewEntities;

public interface IHierarchicalViewRepresentation : IViewRepresentation
{
	bool TryFindIdOfDescendantWithGsMarker(GsMarker gsMarker, out ProductInstanceId productInstanceId);
	/// <summary>
	/// MaybeNullWhen(false): viewRepresentation may be null whenever this returns false.
	/// </summary>
	bool TryFindDescendantWithGsMarker(GsMarker gsMarker, [MaybeNullWhen(false)] out IViewRepresentation viewRepresentation);
	bool TryFindGsMarkerOfDescendant(ProductInstanceId descendantProductViewRepresentationId, out GsMarker gsMarker);
	ConstantList<GsMarker> GetGsMarkersOfNestedRepresentationsContainingGsMarker(GsMarker gsMarker);
	ConstantList<GsMarker> GetAllNestedGsMarkersOfGsMarkerOwner(GsMarker gsMarker);
}
