// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the handle of a current-document switch.
using System;

namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Keeps a document current until disposed; disposing makes the document current before it so again.
    /// </summary>
    public interface ICurrentDocumentCookie : IDisposable;
}
