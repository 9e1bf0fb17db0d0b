namespace Eldeza.CadContextMenu;

using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;

/// <param name="DwgId">Идентификатор открытого документа.</param>
/// <param name="AvailableLayersNames">Имена всех слоев.</param>
public readonly record struct MenuCommandDocumentParameters(
    CadDatabaseId                    DwgId,
    ConstantList<string>             AvailableLayersNames);
