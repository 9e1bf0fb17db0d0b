/*
 * Holds a document lock for its lifetime. The constructor locks the document in LockFadeCurrent
 * mode, and Dispose unlocks it.
 */
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadPlatform.Cookies;

public sealed class LockedDocumentCookie : IDisposable
{
    public LockedDocumentCookie(CadDocumentCookie document)
    {
        Guard.ThrowIf.Argument.IsNull(document, nameof(document));

        _document = document;
        _document.Lock(DocLockMode.LockFadeCurrent, null, true);
    }


    readonly CadDocumentCookie _document;

    public void Dispose()
    {
        _document.Unlock();
    }
}
