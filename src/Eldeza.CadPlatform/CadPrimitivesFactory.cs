using Prisarix.CadInterop.Collections;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Database;
using Prisarix.CadInterop.Objects.Primitives;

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

    /// <summary>
    /// Makes the entry a new text style of the given name, by the host's factory.
    /// </summary>
    public static SymbolTableEntry<IDbTextStyleTableRecord> CreateTextStyleTableRecord(SymbolTableEntry<IDbTextStyleTableRecord> entry, string name)
    {
        return Prisarix.CadInterop.Objects.CadPrimitivesFactory.CreateTextStyleTableRecord(entry, name);
    }
}
