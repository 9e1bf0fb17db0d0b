/*
 * Read-only two-way lookup between instance ids and CAD ObjectIds, also listing the view
 * representations held. Lookups come as Try methods with out values; the indexer returns an
 * ObjectId directly.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.CadViewEntities;

public interface IConcurrentReadOnlyDwgViewDocumentObjectIdMap
{
	IEnumerable<InstanceId> InstanceIds { get; }
	IEnumerable<IViewRepresentation> ViewRepresentations { get; }
	ObjectId this[InstanceId instanceId] { get; }
	
	bool TryGetObjectId(InstanceId instanceId, out ObjectId objectId);
	/// <summary>
	/// The reverse lookup yields ProductInstanceOrFamilyId, a different type from the InstanceId
	/// keys.
	/// </summary>
	bool TryGetInstanceId(ObjectId objectId, out ProductInstanceOrFamilyId instanceId);
	/// <summary>
	/// MaybeNullWhen(false) marks the out value as possibly null whenever this returns false.
	/// </summary>
	bool TryGetViewRepresentationIfTopmost(InstanceId instanceId, [MaybeNullWhen(false)] out IViewRepresentation viewRepresentation);
	bool ContainsInstanceId(InstanceId instanceId);
}
