// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's document manager reactor registrator.
using System;
using System.Collections.Generic;

namespace Prisarix.CadInterop.Reactors.ApplicationReactors
{
    /// <summary>
    /// Holds the reactors the host tells about documents; a reactor is held once.
    /// </summary>
    public sealed class DocManagerReactorRegistrator
    {
        private readonly object _syncRoot = new();
        private readonly List<IDocManagerReactor> _reactors = new();

        public void Registrate(IDocManagerReactor reactor)
        {
            ArgumentNullException.ThrowIfNull(reactor);
            lock (_syncRoot)
            {
                if (_reactors.Contains(reactor))
                    throw new InvalidOperationException("The document manager reactor is registered already.");
                _reactors.Add(reactor);
            }
        }

        public void Unregistrate(IDocManagerReactor reactor)
        {
            ArgumentNullException.ThrowIfNull(reactor);
            lock (_syncRoot)
            {
                if (!_reactors.Remove(reactor))
                    throw new InvalidOperationException("The document manager reactor is not registered.");
            }
        }

        /// <summary>
        /// The reactors registered and not unregistered, in the order they were registered.
        /// </summary>
        public IReadOnlyList<IDocManagerReactor> Reactors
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
