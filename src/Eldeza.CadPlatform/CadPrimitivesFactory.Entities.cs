using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Database;

namespace Eldeza.CadPlatform;

public static partial class CadPrimitivesFactory
{
    /// <summary>
    /// Makes the custom entity that takes the block entry once appended, by the host's factory.
    /// </summary>
    public static DbNewEntity<T> CreateEntity<T>(this DbBlockTableRecordEntry<T> entry) where T : CadDbEntityBase
    {
        return Prisarix.CadInterop.Objects.CadPrimitivesFactory.CreateEntity(entry);
    }
}
