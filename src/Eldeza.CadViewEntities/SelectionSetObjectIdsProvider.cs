/*
 * Returns the object ids of the current selection set. It resolves the document that holds the
 * provider's database through the controller's database opener, then asks that document's
 * selection set manager for its selection set.
 */
using Prisarix.Common.Guard;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;
using Eldeza.CadPlatform.CadObjectInheritors;

namespace Eldeza.CadViewEntities;

public readonly ref struct SelectionSetObjectIdsProvider
{
    private readonly Prisarix.CadInterop.Objects.CustomObjects.GraphicController _graphicController;
    private readonly IEntityDatabaseProvider _databaseProvider;

    internal SelectionSetObjectIdsProvider(Prisarix.CadInterop.Objects.CustomObjects.GraphicController graphicController, IEntityDatabaseProvider databaseProvider)
    {
        Guard.ThrowIf.Argument.IsNull(databaseProvider);
        _graphicController = graphicController;
        _databaseProvider = databaseProvider;
    }

    /// <summary>
    /// The ids of the current (pick-first) selection of the document that holds the entity's
    /// database.
    /// </summary>
    public SelectedObjectIdsCollection Provide()
    {
        var document = _graphicController.DatabaseOpener.Document(_databaseProvider.GetDatabase());
        // Throws when no document is found for the database.
        Guard.ThrowIf.Variable.IsNull(document);
        // The set is fetched on each Provide call, so the ids reflect the selection at that
        // moment.
        document.SelectionSetManager.GetSelectionSet(out var selectionSet);
        return selectionSet.Ids;
    }
}
