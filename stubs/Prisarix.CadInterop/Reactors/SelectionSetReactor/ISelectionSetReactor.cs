// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's selection set reactor contract.
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Reactors.SelectionSetReactor
{
    /// <summary>
    /// Told when the selection in a document's database changes.
    /// </summary>
    public interface ISelectionSetReactor
    {
        void SelectionChanged(CadEnvironment cadEnvironment, SelectionSet selectionSet, CadDatabaseId databaseId);
    }
}
