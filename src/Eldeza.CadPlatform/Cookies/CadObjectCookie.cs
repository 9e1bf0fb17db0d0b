/*
 * Owns one open object and closes it on Dispose. Object still returns the same reference after
 * that, but the object is closed.
 */
using Prisarix.CadInterop.Objects;

namespace Eldeza.CadPlatform.Cookies;

public readonly struct CadObjectCookie<T> : IDisposable
    where T : class, ICadDbObject
{
    public CadObjectCookie(T cadObject)
    {
        Guard.ThrowIf.Argument.IsNull(cadObject, nameof(cadObject));

        this.Object = cadObject;

    }

    public T Object { get; }

    public void Dispose()
    {
        Object.Close();
    }
}
