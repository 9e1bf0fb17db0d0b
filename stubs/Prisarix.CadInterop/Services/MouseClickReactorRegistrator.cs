// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's mouse click reactor registrator.
using System;
using Prisarix.CadInterop.Reactors.MouseClickReactor;

namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Holds the one reactor the host tells of mouse clicks in the drawing.
    /// </summary>
    public sealed class MouseClickReactorRegistrator
    {
        private readonly object _syncRoot = new();
        private IMouseClickReactor? _reactor;

        public void Register(IMouseClickReactor reactor)
        {
            ArgumentNullException.ThrowIfNull(reactor);
            lock (_syncRoot)
            {
                if (_reactor is not null)
                    throw new InvalidOperationException("A mouse click reactor is registered already.");
                _reactor = reactor;
            }
        }

        public void Deregister()
        {
            lock (_syncRoot)
            {
                if (_reactor is null)
                    throw new InvalidOperationException("No mouse click reactor is registered.");
                _reactor = null;
            }
        }

        /// <summary>
        /// The registered reactor, or null.
        /// </summary>
        public IMouseClickReactor? Reactor
        {
            get
            {
                lock (_syncRoot)
                {
                    return _reactor;
                }
            }
        }
    }
}
