// Stand-in for the CAD host's plug-in gate (Eldeza.CadGate): what the gate hands to the plug-in's Init.
using System;
using Prisarix.CadInterop.Context;
using Prisarix.CadInterop.Services;

namespace Prisarix.CadInterop
{
    /// <summary>
    /// The host's locale, its environment, and the context executor and command line the
    /// plug-in keeps for the whole session.
    /// </summary>
    public sealed class InitParameters
    {
        public InitParameters(int localeCodePage, CadEnvironment cadEnvironment, ICadContextExecutor dispatcherCadContextExecutor, ICadCommandLineManager cadCommandLineManager)
        {
            if (!cadEnvironment.IsInitialized)
            {
                throw new ArgumentException("The CAD environment is not initialized.", nameof(cadEnvironment));
            }

            LocaleCodePage = localeCodePage;
            CadEnvironment = cadEnvironment;
            DispatcherCadContextExecutor = dispatcherCadContextExecutor ?? throw new ArgumentNullException(nameof(dispatcherCadContextExecutor));
            CadCommandLineManager = cadCommandLineManager ?? throw new ArgumentNullException(nameof(cadCommandLineManager));
        }

        /// <summary>
        /// The host's locale id (LCID), for example 1049 for Russian.
        /// </summary>
        public int LocaleCodePage { get; }

        public CadEnvironment CadEnvironment { get; }

        public ICadContextExecutor DispatcherCadContextExecutor { get; }

        public ICadCommandLineManager CadCommandLineManager { get; }
    }
}
