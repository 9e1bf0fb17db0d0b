/*
 * Runs every auto-runner when a CAD document is created, handing each one the settings that were
 * read once at construction. When the settings ask for it, the runner then posts a quit command
 * through the concurrent CAD context executor. DocumentCreated is the only handler that does work;
 * every other document-manager event is ignored.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Eldeza.CadPlatform.AutoRun;
using Eldeza.CadPlatform.Reactors;
using Eldeza.CadPlatform.Reactors.DocumentReactors;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.ApplicationReactors;

namespace Eldeza.CadPlatform.Implementation.AutoRun
{
    [CadReactor]
    internal sealed class ConcurrentCadAutoRunnerAggregator : IDocManagerReactor<IApplicationLifetimeTag>
    {
        private readonly IReadOnlyList<ICadAutoRunner> _cadAutoRunners;
        private readonly IConcurrentCadContextExecutor _cadContextExecutor;
        private readonly CadAutoRunSettings _cadAutoRunSettings;

        public ConcurrentCadAutoRunnerAggregator(
            ICadAutoRunSettingsReader cadAutoRunSettingsReader,
            IConcurrentCadContextExecutor cadContextExecutor,
            IReadOnlyList<ICadAutoRunner> cadAutoRunners)
        {
            Guard.ThrowIf.Argument.IsNull(cadAutoRunSettingsReader, nameof(cadAutoRunSettingsReader));
            Guard.ThrowIf.Argument.IsNull(cadContextExecutor, nameof(cadContextExecutor));
            Guard.ThrowIf.Argument.IsNull(cadAutoRunners, nameof(cadAutoRunners));

            _cadAutoRunners = cadAutoRunners;
            _cadContextExecutor = cadContextExecutor;
            // The settings are read only here, so changes made to the JSON file after this reactor
            // is built are not seen.
            _cadAutoRunSettings = cadAutoRunSettingsReader.Read();
        }

        #region Implementation of IDocManagerReactor

        [Localizable(false)]
        public void DocumentCreated(
            CadEnvironment cadEnvironment,
            CadDocumentCookie document)
        {
            // CadEnvironment is a struct, so a default value is caught through its IsInitialized
            // flag instead of a null check.
            Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));

            // Runners execute one after another in list order on the calling thread. An exception
            // from one runner stops the rest and also skips the auto-close step.
            foreach (var autoRunner in _cadAutoRunners)
            {
                autoRunner.Run(cadEnvironment, _cadAutoRunSettings);
            }

            // Auto-close is checked only after every Run call has returned.
            if (_cadAutoRunSettings.AutoCloseCad)
            {
                _cadContextExecutor.Send(
                    (CadEnvironmentAction)(env =>
                    {
                        // The trailing newline submits the command string as if it were typed. The
                        // literal is deliberately left untranslated, which matches
                        // Localizable(false) on the method.
                        env.DocManager.SendStringToExecute("_QUIT\n", true, false, true);
                    }));
            }
        }

        /// <summary>
        /// Only document creation triggers auto-run, so this handler and the ones below stay empty.
        /// </summary>
        public void DocumentToBeDestroyed(
            CadEnvironment cadEnvironment,
            CadDocumentCookie document)
        {
            //no performance here
        }

        public void DocumentDestroyed(
            CadEnvironment cadEnvironment,
            string fileName)
        {
            //no performance here
        }

        public void DocumentLockModeChanged(
            CadEnvironment cadEnvironment,
            IDocManagerReactorController reactorController,
            CadDocumentCookie document,
            DocLockMode myPreviousMode,
            DocLockMode myCurrentMode,
            DocLockMode currentMode,
            string commandName)
        {
            //no performance here
        }

        public void DocumentToBeActivated(
            CadEnvironment cadEnvironment,
            CadDocumentCookie documentActivating)
        {
            //no performance here
        }

        public void DocumentToBeDeactivated(
            CadEnvironment cadEnvironment,
            CadDocumentCookie documentActivated)
        {
            //no performance here
        }

        public void DocumentActivationModified(
            CadEnvironment cadEnvironment,
            bool activation)
        {
            //no performance here
        }

        public void DocumentActivated(
            CadEnvironment cadEnvironment,
            CadDocumentCookie document)
        {
            //no performance here
        }

        #endregion
    }
}
