// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host service that switches the current document.
using System;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Switches which document the host works with.
    /// </summary>
    public sealed class CurrentDocumentSwitcher
    {
        /// <summary>
        /// The document the host works with, when one was made current.
        /// </summary>
        public CadDocumentCookie? Current { get; private set; }

        public ICurrentDocumentCookie WorkWith(CadDocumentCookie document)
        {
            ArgumentNullException.ThrowIfNull(document);
            var previous = Current;
            Current = document;
            return new SwitchCookie(this, previous);
        }

        private sealed class SwitchCookie(CurrentDocumentSwitcher switcher, CadDocumentCookie? previous) : ICurrentDocumentCookie
        {
            public void Dispose() => switcher.Current = previous;
        }
    }
}
