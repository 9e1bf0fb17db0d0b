using Eldeza.Container;
using Prisarix.CadInterop;
using Prisarix.Scaffolding;
using System;
using Prisarix.Common.Guard;

namespace Eldeza.CadLoader
{
    /// <summary>
    /// The provider for cader environment.
    /// </summary>
    public sealed class DllMainCadEnvironmentProvider : Disposable, IDllMainCadEnvironmentProvider
    {
        private readonly IntPtr _cadEnvironmentPtr;

        public unsafe DllMainCadEnvironmentProvider(in CadEnvironment cadEnvironment)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
            // Holds the address of the caller's environment (taken by reference), so the pointer is
            // valid while the caller's frame runs.
            fixed (CadEnvironment* environment = &cadEnvironment)
            {
                _cadEnvironmentPtr = (IntPtr)environment;
            }
        }

        public unsafe CadEnvironment CadEnvironment
        {
            get
            {
                // Reading after disposal throws rather than dereferencing the stored address.
                ThrowIfDisposed();

                var ptr = (CadEnvironment*)_cadEnvironmentPtr.ToPointer();
                return *ptr;
            }
        }
    }
}
