/*
 * On each mouse click, reads the entities that carry graphics-system markers from the active
 * document's current input-point monitor data. It passes them as a constant dictionary to the
 * shared selected-object marker manager.
 */
using Eldeza.CadPlatform.Implementation.Reactors.SelectionSetReactors;
using Eldeza.CadPlatform.Reactors;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.CadPlatform.Implementation.Reactors.MouseClickedReactor;

[CadReactor]
internal sealed class ObjectWithGsMarkersSelector : IMouseClickReactor<IProjectLifetimeTag>
{
    private readonly IConcurrentSelectedObjectGsMarkersManager _objectGsMarkersManager;

    public ObjectWithGsMarkersSelector(IConcurrentSelectedObjectGsMarkersManager objectGsMarkersManager)
    {
        Guard.ThrowIf.Argument.IsNull(objectGsMarkersManager);

        _objectGsMarkersManager = objectGsMarkersManager;
    }

    public void OnMouseClicked(CadEnvironment environment)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(environment.IsInitialized);

        // There may be no active document, for example when none is open; the click is then
        // ignored.
        var documentCookie = environment.DocManager.ActiveDocument();

        if (documentCookie is null)
        {
            return;
        }

        var entitiesWithGsMarks = documentCookie.InputPointManager.GetCurrentMonitorData().EntitiesWithGsMarks;

        // An empty result does not call the manager, so its previous collection stays as it was.
        if (entitiesWithGsMarks.Any())
        {
            // The manager receives a dictionary built from the key/value pairs rather than the
            // monitor's own collection object.
            _objectGsMarkersManager.UpdateObjectsCollection(entitiesWithGsMarks.ToConstantDictionary(p => p.Key, p => p.Value));
        }
    }
}
