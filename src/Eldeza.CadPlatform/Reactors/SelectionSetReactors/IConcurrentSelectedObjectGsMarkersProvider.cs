/*
 * Returns a constant dictionary mapping ObjectIds to read-only GsMarker lists, so one object may
 * carry several markers.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.CadPlatform.Reactors.SelectionSetReactors
{
    [PublicAPI]
    public interface IConcurrentSelectedObjectGsMarkersProvider
    {
        ConstantDictionary<ObjectId, IReadOnlyList<GsMarker>> GetObjectsWithGsMarkers();
    }
}
