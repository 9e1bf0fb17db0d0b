using Prisarix.CadInterop.Objects.Database;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Objects.Primitives.Table;

namespace Eldeza.CadPlatform;

public static partial class CadPrimitivesFactory
{
    /// <summary>
    /// Makes a new table in the block the entry belongs to (of the given id) and appends it; it comes back opened for write.
    /// </summary>
    public static IMcTable AddMcTableTo(DbBlockTableRecordEntry<IMcTable> entry, ObjectId ownerId)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        return Prisarix.CadInterop.Objects.CadPrimitivesFactory.CreateMcTable(entry, ownerId);
    }
}
