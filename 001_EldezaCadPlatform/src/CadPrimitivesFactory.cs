using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Database;

namespace Eldeza.CadPlatform;

/// <summary>
/// Makes new database objects at the entries the host hands out; each is appended by the caller.
/// </summary>
public static partial class CadPrimitivesFactory
{
    /// <summary>
    /// Makes the custom object that takes the dictionary entry once appended.
    /// </summary>
    public static DbNewObject<T> CreateObject<T>(DbDictionaryEntry<T> entry) where T : CadDbObjectBase
    {
        Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));

        return entry.Create();
    }
}
