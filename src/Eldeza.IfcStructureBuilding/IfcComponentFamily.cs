/*
 * Pairs a repository family description with the properties resolved for one component. Each
 * property carries its component value and whether instances may override it, and the facade id is
 * read through from the description.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcStructureBuilding;

public sealed class IfcComponentFamily
{
    public IfcComponentFamily (IFamilyDescription familyDescription, ConstantList<IfcProperty> properties)
    {
        Guard.ThrowIf.Argument.IsNull (familyDescription);
        Guard.ThrowIf.Argument.IsStructNotInitialized (properties.IsValid);

        FamilyDescription = familyDescription;
        Properties = properties;
    }

    public IFamilyDescription FamilyDescription { get; }

    /// <inheritdoc cref="IFamilyDescription.FacadeId"/>
    public FamilyFacadeId FacadeId => FamilyDescription.FacadeId;

    public ConstantList<IfcProperty> Properties { get; }
}
