/*
 * Wraps an already opened object in a CadObjectCookie so that a using statement closes it. A null
 * object fails the guard.
 */
using Prisarix.CadInterop.Objects;

namespace Eldeza.CadPlatform.Cookies;

public static class CadDbObjectExtensions
{
    public static CadObjectCookie<T> ToCookie<T>(this T cadDbObject)
        where T : class, ICadDbObject
    {
        Guard.ThrowIf.Argument.IsNull(cadDbObject, nameof(cadDbObject));

        return new CadObjectCookie<T>(cadDbObject);
    }
}
