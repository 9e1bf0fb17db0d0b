using System;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;

namespace Eldeza.CadViewDocuments.Stamps;

internal sealed partial class TableInStampKinds
{
    /// <summary>
    /// <see cref="ITableInStampKinds.Of"/>: an entry of a data type no kind holds is a caller error and throws, carrying
    /// the entry's data interface.
    /// </summary>
    public ITableInStampKind Of(IDataCacheEntry<ITableInStampData<ITableInStamp>> tableDataEntry)
    {
        Guard.ThrowIf.Argument.IsNull(tableDataEntry, nameof(tableDataEntry));

        Type dataType = tableDataEntry.DataIfaceId;

        return _kindsByDataType.TryGetValue(dataType, out ITableInStampKind? kind)
            ? kind
            : throw new ArgumentOutOfRangeException(nameof(tableDataEntry), dataType, null);
    }
}
