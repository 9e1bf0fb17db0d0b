/*
 * Uses a CurrentDocumentSwitcher on a document and returns a CurrentLockedDocumentCookie for the
 * result.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Eldeza.CadPlatform.Cookies;

namespace Eldeza.CadPlatform.Services
{
    [PublicAPI]
    public interface ICurrentLockedDocumentSwitcher
    {
        CurrentLockedDocumentCookie WorkWithAndLock(CurrentDocumentSwitcher currentDocumentSwitcher,
            CadDocumentCookie document);
    }
}
