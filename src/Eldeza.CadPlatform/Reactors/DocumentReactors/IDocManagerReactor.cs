/*
 * Document manager callbacks, each receiving the CAD environment. Most get a CadDocumentCookie,
 * but DocumentDestroyed gets only a file name and DocumentActivationModified only a bool.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.ApplicationReactors;

namespace Eldeza.CadPlatform.Reactors.DocumentReactors
{
    [PublicAPI]
    public interface IDocManagerReactor
    {
        void DocumentCreated(CadEnvironment cadEnvironment, CadDocumentCookie document);

        void DocumentToBeDestroyed(CadEnvironment cadEnvironment, CadDocumentCookie document);

        void DocumentDestroyed(CadEnvironment cadEnvironment, string fileName);

        /// <summary>
        /// The only callback given an IDocManagerReactorController. It carries three lock modes,
        /// the two "my" modes and the overall current one, plus the command name.
        /// </summary>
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
