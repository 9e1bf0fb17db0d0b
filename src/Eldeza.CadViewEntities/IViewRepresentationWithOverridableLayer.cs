/*
 * View representation offering a Try read of a user-defined layer name, and OnSetLayer taking a
 * layer name.
 */
using System.Diagnostics.CodeAnalysis;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewEntities;

public interface IViewRepresentationWithOverridableLayer : IViewRepresentation
{
	bool TryGetUserDefinedLayerName([MaybeNullWhen(false)] out string layerName);
	
	void OnSetLayer(string layerName);
}
