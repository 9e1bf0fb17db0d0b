using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadPlatform.Implementation.Reactors.SelectionSetReactors;

/// <summary>
/// Updates the mapping of selected object ids to their graphics system markers; callers must
/// serialize updates, since this interface does not synchronize them.
/// </summary>
internal interface IConcurrentSelectedObjectGsMarkersManager
{
    /// <summary> Обновляет коллекцию объектов с соответствующими обозначениям AutoCAD </summary>
    /// <param name="objectsWithGsMarkers"> Коллекция объектов с соответствющими обозначениям AutoCAD </param>
    /// <remarks> Синхронизация вызовов <see cref="UpdateObjectsCollection"/> должна быть обеспечена вызывающей стороной </remarks>
    void UpdateObjectsCollection(ConstantDictionary<ObjectId, IReadOnlyList<GsMarker>> objectsWithGsMarkers);
}
