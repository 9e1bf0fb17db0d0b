// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the environment's argument check.
using System;

namespace Prisarix.CadInterop
{
    /// <summary>
    /// Checks on the environment struct the host passes.
    /// </summary>
    public static class CadEnvironmentExtensions
    {
        /// <summary>
        /// Throws when the environment is a default struct the host did not make.
        /// </summary>
        public static void ThrowIfNotInitialized(this CadEnvironment cadEnvironment)
        {
            if (!cadEnvironment.IsInitialized)
                throw new ArgumentException("The CAD environment is not initialized.", nameof(cadEnvironment));
        }
    }
}
