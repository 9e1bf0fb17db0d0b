/*
 * Holds the latest map from object ids to their graphics-system markers, one instance per
 * application lifetime scope. Each update replaces the whole map, and reads take the same lock, so
 * a reader gets either the old map or the new one, never a mix. Until the first update, reads
 * return an empty dictionary.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadPlatform.Implementation.Reactors.SelectionSetReactors;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentSelectedObjectGsMarkersManager
	: Eldeza.CadPlatform.Reactors.SelectionSetReactors.IConcurrentSelectedObjectGsMarkersProvider,
		IConcurrentSelectedObjectGsMarkersManager
{
	public void UpdateObjectsCollection(ConstantDictionary<ObjectId, IReadOnlyList<GsMarker>> objectsWithGsMarkers)
	{
		// ConstantDictionary is a struct, so a default value is rejected through its IsValid flag
		// rather than a null check.
		Guard.ThrowIf.Argument.IsStructNotInitialized(objectsWithGsMarkers.IsValid, nameof(objectsWithGsMarkers));

		lock (_syncRoot)
		{
			// The map is replaced rather than merged; entries from the previous update are
			// dropped.
			_objectsWithGsMarkers = objectsWithGsMarkers;
		}
	}

	public ConstantDictionary<ObjectId, IReadOnlyList<GsMarker>> GetObjectsWithGsMarkers()
	{
		lock (_syncRoot)
		{
			// Before any update the field is null, so callers get the shared Empty dictionary
			// instead of null.
			return _objectsWithGsMarkers ?? ConstantDictionary<ObjectId, IReadOnlyList<GsMarker>>.Empty;
		}
	}

	private readonly object _syncRoot = new();

	/// <summary>
	/// The nullable wrapper marks "never set", which the getter maps to Empty.
	/// </summary>
	private ConstantDictionary<ObjectId, IReadOnlyList<GsMarker>>? _objectsWithGsMarkers;
}
