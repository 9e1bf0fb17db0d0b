// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's deserialization reactor manager.
using System;
using System.Collections.Generic;
using Prisarix.CadInterop.Reactors.ObjectReactors;

namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Holds the reactors that see the custom objects read from files; a reactor is held once.
    /// </summary>
    public sealed class DbObjectDeserializationReactorManager
    {
        private readonly object _syncRoot = new();
        private readonly List<IDbObjectDeserializationReactor> _reactors = new();

        public void AddDeserializationReactor(IDbObjectDeserializationReactor reactor)
        {
            ArgumentNullException.ThrowIfNull(reactor);
            lock (_syncRoot)
            {
                if (_reactors.Contains(reactor))
                    throw new InvalidOperationException("The deserialization reactor is added already.");
                _reactors.Add(reactor);
            }
        }

        public void RemoveDeserializationReactor(IDbObjectDeserializationReactor reactor)
        {
            ArgumentNullException.ThrowIfNull(reactor);
            lock (_syncRoot)
            {
                if (!_reactors.Remove(reactor))
                    throw new InvalidOperationException("The deserialization reactor is not added.");
            }
        }

        /// <summary>
        /// The reactors added and not removed, in the order they were added.
        /// </summary>
        public IReadOnlyList<IDbObjectDeserializationReactor> Reactors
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
