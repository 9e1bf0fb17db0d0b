using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.ServerUtils.ParametricGraphics;

/// <summary>
/// The factory's other half: a variable's new family, in the shape the existing ones are found by.
/// </summary>
internal sealed partial class VariableFamilyFactory
{
    /// <summary>
    /// A parametric graphic family (named by the shared resource) with the one number property named after the variable.
    /// </summary>
    private ICustomFamilyDescription CreateVariableFamilyDescription(ParametricGraphicVariable variable)
    {
        Guard.ThrowIf.Argument.IsNull(variable);

        var familyDescription = _writeAccess.NewCustomFamilyDescription(Strings.ParametricGraphic, CustomOptionType.FromParametricGraphic);
        familyDescription.AddPropertyDescription(variable.Name, _doubleTypeDefinitionId);
        return familyDescription;
    }
}
