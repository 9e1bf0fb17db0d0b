/*
 * Keeps the address of the caller's session environment and returns a fresh copy of the struct on
 * each read. It must only be used while that storage is alive and before disposal.
 */
using Eldeza.CadPlatform;
using Prisarix.Scaffolding;
using System;

namespace Eldeza.CadCommands
{
    public sealed unsafe class SessionCadCommandEnvironmentProvider
        : Disposable
    {
        private readonly IntPtr _cadEnvironmentPtr;

        public SessionCadCommandEnvironmentProvider(
            in SessionCommandCadEnvironment cadEnvironment)
        {
            // fixed is required to take the address of an in parameter, which may refer to movable
            // storage.
            fixed (SessionCommandCadEnvironment* environment = &cadEnvironment)
                _cadEnvironmentPtr = new IntPtr(environment);
        }

        public SessionCommandCadEnvironment SessionCadEnvironment
        {
            get
            {
                ThrowIfDisposed();

                var cPtr = (SessionCommandCadEnvironment*)_cadEnvironmentPtr;
                return *cPtr;
            }
        }
    }
}
