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

        public unsafe DllMainCadEnvironmentProvider(CadEnvironment cadEnvironment)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
            // Holds the address of the by-value parameter, so the pointer is valid only while this
            // constructor runs.
            _cadEnvironmentPtr = (IntPtr)(&cadEnvironment);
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
