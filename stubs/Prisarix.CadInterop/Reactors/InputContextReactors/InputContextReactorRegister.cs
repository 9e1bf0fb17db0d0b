// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's per-document input context reactors.
using System;
using System.Collections.Generic;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Reactors.InputContextReactors
{
    /// <summary>
    /// Holds, for each open document, the reactors told when its editor becomes idle or busy; a
    /// reactor is held once per document.
    /// </summary>
    public sealed class InputContextReactorRegister
    {
        private readonly object _syncRoot = new();
        private readonly Dictionary<CadDocumentCookie, List<IInputContextReactor>> _reactors = new();

        public void AddInputContextReactor(CadDocumentCookie document, IInputContextReactor reactor)
        {
            ArgumentNullException.ThrowIfNull(document);
            ArgumentNullException.ThrowIfNull(reactor);
            lock (_syncRoot)
            {
                if (!_reactors.TryGetValue(document, out var reactors))
                {
                    reactors = new List<IInputContextReactor>();
                    _reactors.Add(document, reactors);
                }

                if (reactors.Contains(reactor))
                    throw new InvalidOperationException("The input context reactor is added to the document already.");
                reactors.Add(reactor);
            }
        }

        public void RemoveInputContextReactor(CadDocumentCookie document, IInputContextReactor reactor)
        {
            ArgumentNullException.ThrowIfNull(document);
            ArgumentNullException.ThrowIfNull(reactor);
            lock (_syncRoot)
            {
                if (!_reactors.TryGetValue(document, out var reactors) || !reactors.Remove(reactor))
                    throw new InvalidOperationException("The input context reactor is not added to the document.");
                if (reactors.Count == 0)
                    _reactors.Remove(document);
            }
        }

        /// <summary>
        /// The reactors added to the document and not removed.
        /// </summary>
        public IReadOnlyList<IInputContextReactor> ReactorsOf(CadDocumentCookie document)
        {
            ArgumentNullException.ThrowIfNull(document);
            lock (_syncRoot)
            {
                return _reactors.TryGetValue(document, out var reactors) ? reactors.ToArray() : Array.Empty<IInputContextReactor>();
            }
        }
    }
}
