/*
 * Stores IFC model info per imported IFC project: lookup by project id, add or update, and
 * retrieval of all stored infos as a constant list.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

internal interface IConcurrentIfcModelInfoStorage
{
    bool TryGetModelInfoByProjectId(
        ImportedIfcProjectId ifcProjectId,
        [MaybeNullWhen(false)] out IfcModelInfo ifcModelInfo);

    void AddOrUpdateModelInfo(IfcModelInfo newInfo);

    ConstantList<IfcModelInfo> GetStoredInfos();
}
