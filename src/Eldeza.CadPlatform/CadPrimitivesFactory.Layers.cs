using Prisarix.CadInterop.Collections;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadPlatform;

public static partial class CadPrimitivesFactory
{
    /// <summary>
    /// Makes the entry a new layer of the given name, by the host's factory.
    /// </summary>
    public static SymbolTableEntry<IDbLayerTableRecord> CreateLayerTableRecord(SymbolTableEntry<IDbLayerTableRecord> entry, string name)
    {
        return Prisarix.CadInterop.Objects.CadPrimitivesFactory.CreateLayerTableRecord(entry, name);
    }
}
