using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Services;
using Prisarix;
using Prisarix.Scaffolding;
using System;

namespace Eldeza.CadCommands
{
    /// <summary>
    /// Holds the address of the environment passed in and hands back a copy of it on each read
    /// until disposed.
    /// </summary>
    public sealed unsafe class CadCommandEnvironmentProvider
        : Disposable
    {
        private readonly IntPtr _cadEnvironmentPtr;

        public CadCommandEnvironmentProvider(
            in CadEnvironment cadEnvironment)
        {
            // A default, uninitialized environment is rejected before its address is stored.
            Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized,
                nameof(cadEnvironment));

            // The caller's environment is taken by reference, so the address stays valid (and its
            // references seen by the GC) while the caller's frame runs.
            fixed (CadEnvironment* environment = &cadEnvironment)
                _cadEnvironmentPtr = new IntPtr(environment);
        }

        public CadEnvironment CadEnvironment
        {
            get
            {
                // Reads after Dispose throw instead of returning the stored value.
                ThrowIfDisposed();

                var cPtr = (CadEnvironment*)_cadEnvironmentPtr;
                return *cPtr;
            }
        }
    }
}
