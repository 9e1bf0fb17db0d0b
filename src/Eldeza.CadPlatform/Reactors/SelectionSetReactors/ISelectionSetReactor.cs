/*
 * A single callback receiving the CAD environment, the SelectionSet and the CadDatabaseId it
 * belongs to.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.ApplicationReactors;

namespace Eldeza.CadPlatform.Reactors.SelectionSetReactors
{
    [PublicAPI]
    public interface ISelectionSetReactor
    {
        void SelectionChanged(CadEnvironment cadEnvironment, SelectionSet selectionSet, CadDatabaseId databaseId);
    }
}
