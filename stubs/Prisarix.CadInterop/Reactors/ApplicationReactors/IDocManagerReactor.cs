// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's document manager reactor contract.
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Reactors.ApplicationReactors
{
    /// <summary>
    /// Told when documents are created, destroyed, locked and activated.
    /// </summary>
    public interface IDocManagerReactor : IApplicationReactor
    {
        void DocumentCreated(CadEnvironment cadEnvironment, CadDocumentCookie document);

        void DocumentToBeDestroyed(CadEnvironment cadEnvironment, CadDocumentCookie document);

        void DocumentDestroyed(CadEnvironment cadEnvironment, string fileName);

        void DocumentLockModeChanged(
            CadEnvironment cadEnvironment,
            IDocManagerReactorController reactorController,
            CadDocumentCookie document,
            DocLockMode myPreviousMode,
            DocLockMode myCurrentMode,
            DocLockMode currentMode,
            string commandName);

        void DocumentToBeActivated(CadEnvironment cadEnvironment, CadDocumentCookie documentActivating);

        void DocumentToBeDeactivated(CadEnvironment cadEnvironment, CadDocumentCookie documentActivated);

        void DocumentActivationModified(CadEnvironment cadEnvironment, bool activation);

        void DocumentActivated(CadEnvironment cadEnvironment, CadDocumentCookie document);
    }
}
