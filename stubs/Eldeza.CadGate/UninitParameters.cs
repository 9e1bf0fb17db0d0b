// Stand-in for the CAD host's plug-in gate (Eldeza.CadGate): what the gate hands to the plug-in's Uninit.
using System;

namespace Prisarix.CadInterop
{
    /// <summary>
    /// The host environment at unload.
    /// </summary>
    public sealed class UninitParameters
    {
        public UninitParameters(CadEnvironment cadEnvironment)
        {
            if (!cadEnvironment.IsInitialized)
            {
                throw new ArgumentException("The CAD environment is not initialized.", nameof(cadEnvironment));
            }

            CadEnvironment = cadEnvironment;
        }

        public CadEnvironment CadEnvironment { get; }
    }
}
