using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.IfcStructureBuilding.IfcObjectInfo;

/// <summary>
///     Represents mapped IFC family.
/// </summary>
public sealed class IfcFamilyInfo
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="IfcFamilyInfo" /> class.
    /// </summary>
    /// <param name="familyDescription">Family definition.</param>
    /// <param name="propertyValuesByDataValueFieldId">Ifc property values.</param>
    /// <exception cref="ArgumentNullException"><paramref name="familyDescription" /> is <see langword="null" />.</exception>
    public IfcFamilyInfo(IFamilyDescription familyDescription,
        ConstantDictionary<DataValueFieldId, object> propertyValuesByDataValueFieldId)
    {
        // Property values are keyed by data field ID, and the family ID comes from the
        // description, so both must be present for FacadeId to work.
        Guard.ThrowIf.Argument.IsNull(familyDescription);
        // ConstantDictionary is a struct, so an uninitialized default is rejected here; an empty
        // dictionary is accepted.
        Guard.ThrowIf.Argument.IsStructNotInitialized(propertyValuesByDataValueFieldId.IsValid);

        FamilyDescription = familyDescription;
        PropertyValuesByDataValueFieldId = propertyValuesByDataValueFieldId;
    }

    /// <summary>
    ///     Gets the family definition.
    /// </summary>
    public IFamilyDescription FamilyDescription { get; }

    /// <summary>
    ///     Gets the IFC property values.
    /// </summary>
    public ConstantDictionary<DataValueFieldId, object> PropertyValuesByDataValueFieldId { get; }

    /// <summary>
    ///     Gets the family ID.
    /// </summary>
    public FamilyFacadeId FacadeId => FamilyDescription.FacadeId;
}
