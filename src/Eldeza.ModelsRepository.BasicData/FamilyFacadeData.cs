/*
 * Holds the fixed description of a family facade: its name, properties, facade id, accessibility,
 * editability, single-family flag and type. All of these are set once in the constructor and
 * exposed through read-only properties of IFamilyFacadeData.
 */
using System;

using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

using Prisarix.Collections.WriteProtected.Constant.List;




namespace Eldeza.ModelsRepository.BasicData;


public sealed class FamilyFacadeData:
    IFamilyFacadeData
{
    public FamilyFacadeData(String name, Boolean isNecessary, FamilyAccessibility accessibility,
                            ConstantList<IPropertyData> properties, FamilyFacadeId facadeId, Boolean isEditable,
                            Boolean isSingleFamily,
                            FamilyType type)
    {
        // Rejects a properties list whose IsValid is false, a null facade id or a null name before
        // any property is assigned, so a built instance never carries them; accessibility, type
        // and the three flags are taken as given.
        Guard.ThrowIf.Argument.IsStructNotInitialized(properties.IsValid, nameof(properties));
        Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));
        Guard.ThrowIf.Argument.IsNull(name, nameof(name));

        Name = name;
        IsNecessary = isNecessary;
        Properties = properties;
        FacadeId = facadeId;
        Accessibility = accessibility;
        IsEditable = isEditable;
        IsSingleFamily = isSingleFamily;
        Type = type;
    }

    public String Name { get; }
    public ConstantList<IPropertyData> Properties { get; }
    public Boolean IsNecessary { get; }
    public FamilyFacadeId FacadeId { get; }
    public FamilyAccessibility Accessibility { get; }
    public Boolean IsEditable { get; }
    public Boolean IsSingleFamily { get; }
    public FamilyType Type { get; }
}
