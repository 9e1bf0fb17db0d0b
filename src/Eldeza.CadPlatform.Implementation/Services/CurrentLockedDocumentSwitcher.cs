/*
 * Locks the given document, then makes it current through the passed switcher, and returns a
 * cookie that holds both the switch result and the lock.
 */
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadPlatform.Services;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadPlatform.Implementation.Services;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class CurrentLockedDocumentSwitcher : ICurrentLockedDocumentSwitcher
{
    public CurrentLockedDocumentCookie WorkWithAndLock(
        CurrentDocumentSwitcher currentDocumentSwitcher, CadDocumentCookie document)
    {
        Guard.ThrowIf.Argument.IsNull(document);

        // The lock is taken before the switch, so the document is already locked when it becomes
        // current.
        var lockedDocument = document.LockIt();
        return new CurrentLockedDocumentCookie(currentDocumentSwitcher.WorkWith(document), lockedDocument);
    }
}
