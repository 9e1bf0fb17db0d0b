// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's quit reactor registrator.
using System;
using System.Collections.Generic;

namespace Prisarix.CadInterop.Reactors.ApplicationReactors
{
    /// <summary>
    /// Holds the reactors the host tells when it begins to quit; a reactor is held once.
    /// </summary>
    public sealed class QuitReactorRegistrator
    {
        private readonly object _syncRoot = new();
        private readonly List<IQuitReactor> _reactors = new();

        public void Registrate(IQuitReactor reactor)
        {
            ArgumentNullException.ThrowIfNull(reactor);
            lock (_syncRoot)
            {
                if (_reactors.Contains(reactor))
                    throw new InvalidOperationException("The quit reactor is registered already.");
                _reactors.Add(reactor);
            }
        }

        public void Unregistrate(IQuitReactor reactor)
        {
            ArgumentNullException.ThrowIfNull(reactor);
            lock (_syncRoot)
            {
                if (!_reactors.Remove(reactor))
                    throw new InvalidOperationException("The quit reactor is not registered.");
            }
        }

        /// <summary>
        /// The reactors registered and not unregistered, in the order they were registered.
        /// </summary>
        public IReadOnlyList<IQuitReactor> Reactors
        {
            get
            {
                lock (_syncRoot)
                {
                    return _reactors.ToArray();
                }
            }
        }
    }
}
