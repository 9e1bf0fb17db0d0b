// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's editor reactor registrator.
using System;
using System.Collections.Generic;

namespace Prisarix.CadInterop.Reactors.ApplicationReactors
{
    /// <summary>
    /// Holds the reactors the host tells about commands, drawings and databases; a reactor is held once.
    /// </summary>
    public sealed class EditorReactorRegistrator
    {
        private readonly object _syncRoot = new();
        private readonly List<IEditorReactor> _reactors = new();

        public void Registrate(IEditorReactor reactor)
        {
            ArgumentNullException.ThrowIfNull(reactor);
            lock (_syncRoot)
            {
                if (_reactors.Contains(reactor))
                    throw new InvalidOperationException("The editor reactor is registered already.");
                _reactors.Add(reactor);
            }
        }

        public void Unregistrate(IEditorReactor reactor)
        {
            ArgumentNullException.ThrowIfNull(reactor);
            lock (_syncRoot)
            {
                if (!_reactors.Remove(reactor))
                    throw new InvalidOperationException("The editor reactor is not registered.");
            }
        }

        /// <summary>
        /// The reactors registered and not unregistered, in the order they were registered.
        /// </summary>
        public IReadOnlyList<IEditorReactor> Reactors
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
