// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's view reactor manager.
using System;
using System.Collections.Generic;
using Prisarix.CadInterop.Reactors.ViewReactor;

namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Holds the reactors the host tells about view changes; a reactor is held once.
    /// </summary>
    public sealed class ViewReactorManager
    {
        private readonly object _syncRoot = new();
        private readonly List<IViewReactor> _reactors = new();

        public void AddViewReactor(IViewReactor viewReactor)
        {
            ArgumentNullException.ThrowIfNull(viewReactor);
            lock (_syncRoot)
            {
                if (_reactors.Contains(viewReactor))
                    throw new InvalidOperationException("The view reactor is added already.");
                _reactors.Add(viewReactor);
            }
        }

        public void RemoveViewReactor(IViewReactor viewReactor)
        {
            ArgumentNullException.ThrowIfNull(viewReactor);
            lock (_syncRoot)
            {
                if (!_reactors.Remove(viewReactor))
                    throw new InvalidOperationException("The view reactor is not added.");
            }
        }

        /// <summary>
        /// The reactors added and not removed, in the order they were added.
        /// </summary>
        public IReadOnlyList<IViewReactor> Reactors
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
