using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.IfcMapping.Commands;

/// <summary>
/// An IFC mapping profile's data with the data of the family facades it may name.
/// </summary>
public sealed class IfcMappingProfileWithFamilyFacadeDatas
{
    public IfcMappingProfileWithFamilyFacadeDatas(IfcMappingData ifcMapping,
        ConstantDictionary<FamilyFacadeId, IFamilyFacadeData> familyFacadeDatas)
    {
        Guard.ThrowIf.Argument.IsNull(ifcMapping);
        Guard.ThrowIf.Argument.IsNull(familyFacadeDatas);
        IfcMapping = ifcMapping;
        FamilyFacadeDatas = familyFacadeDatas;
    }

    public IfcMappingData IfcMapping { get; }

    public ConstantDictionary<FamilyFacadeId, IFamilyFacadeData> FamilyFacadeDatas { get; }
}
