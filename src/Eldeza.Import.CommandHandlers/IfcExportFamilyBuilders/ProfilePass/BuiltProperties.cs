/*
 * Holds the values built for one type's properties, keyed by data field id; Empty stands for a
 * type with nothing recorded.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass;

internal sealed record BuiltProperties(IReadOnlyDictionary<DataFieldId, object> Map)
{
    public static readonly BuiltProperties Empty = new(new Dictionary<DataFieldId, object>());
}
