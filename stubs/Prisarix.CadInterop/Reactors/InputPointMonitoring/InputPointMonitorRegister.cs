// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's per-document input point monitors.
using System;
using System.Collections.Generic;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Reactors.InputPointMonitoring
{
    /// <summary>
    /// Holds, for each open document, the monitors told of the points the user inputs there; a
    /// monitor is held once per document.
    /// </summary>
    public sealed class InputPointMonitorRegister
    {
        private readonly object _syncRoot = new();
        private readonly Dictionary<CadDocumentCookie, List<IInputPointMonitor>> _reactors = new();

        public void AddInputPointMonitor(CadDocumentCookie document, IInputPointMonitor reactor)
        {
            ArgumentNullException.ThrowIfNull(document);
            ArgumentNullException.ThrowIfNull(reactor);
            lock (_syncRoot)
            {
                if (!_reactors.TryGetValue(document, out var reactors))
                {
                    reactors = new List<IInputPointMonitor>();
                    _reactors.Add(document, reactors);
                }

                if (reactors.Contains(reactor))
                    throw new InvalidOperationException("The input point monitor is added to the document already.");
                reactors.Add(reactor);
            }
        }

        public void RemoveInputPointMonitor(CadDocumentCookie document, IInputPointMonitor reactor)
        {
            ArgumentNullException.ThrowIfNull(document);
            ArgumentNullException.ThrowIfNull(reactor);
            lock (_syncRoot)
            {
                if (!_reactors.TryGetValue(document, out var reactors) || !reactors.Remove(reactor))
                    throw new InvalidOperationException("The input point monitor is not added to the document.");
                if (reactors.Count == 0)
                    _reactors.Remove(document);
            }
        }

        /// <summary>
        /// The monitors added to the document and not removed.
        /// </summary>
        public IReadOnlyList<IInputPointMonitor> ReactorsOf(CadDocumentCookie document)
        {
            ArgumentNullException.ThrowIfNull(document);
            lock (_syncRoot)
            {
                return _reactors.TryGetValue(document, out var reactors) ? reactors.ToArray() : Array.Empty<IInputPointMonitor>();
            }
        }
    }
}
