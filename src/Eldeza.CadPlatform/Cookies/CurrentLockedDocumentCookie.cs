/*
 * Joins a current document cookie and a document lock into one disposable, so a single using
 * statement releases both.
 */
using Prisarix.CadInterop.Services;

namespace Eldeza.CadPlatform.Cookies;

public readonly struct CurrentLockedDocumentCookie : IDisposable
{
    public CurrentLockedDocumentCookie(ICurrentDocumentCookie currentDocumentCookie, LockedDocumentCookie lockedDocumentCookie)
    {
        Guard.ThrowIf.Argument.IsNull(currentDocumentCookie, nameof(currentDocumentCookie));
        Guard.ThrowIf.Argument.IsNull(lockedDocumentCookie, nameof(lockedDocumentCookie));

        _currentDocumentCookie = currentDocumentCookie;
        _lockedDocumentCookie = lockedDocumentCookie;
    }


    readonly ICurrentDocumentCookie _currentDocumentCookie;
    readonly LockedDocumentCookie _lockedDocumentCookie;

    /// <summary>
    /// Disposes the current document cookie before the lock. The unlock runs only if that first
    /// Dispose returns normally.
    /// </summary>
    public void Dispose()
    {
        _currentDocumentCookie.Dispose();
        _lockedDocumentCookie.Dispose();
    }
}
