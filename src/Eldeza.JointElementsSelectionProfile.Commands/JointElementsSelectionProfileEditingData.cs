using Eldeza.JointElementsSelectionProfile.Data;

namespace Eldeza.JointElementsSelectionProfile.Commands;

/// <summary>
/// What the profile editor opens on: the profile simplified for the editor, the names of its joint element types, the
/// products each type may take, the profile's products that are no longer available and the issues found reading it.
/// </summary>
public sealed class JointElementsSelectionProfileEditingData
{
    public JointElementsSelectionProfileEditingData(
        JointElementsSelectionProfileSimplifiedForEditor simplifiedProfile,
        JointElementTypeNames typeNames,
        JointElementsProductsCatalog productsCatalog,
        UnavailableJointElementProducts unavailableProducts,
        JointElementsSelectionProfileIssues issues)
    {
        Guard.ThrowIf.Argument.IsNull(simplifiedProfile);
        Guard.ThrowIf.Argument.IsNull(typeNames);
        Guard.ThrowIf.Argument.IsNull(productsCatalog);
        Guard.ThrowIf.Argument.IsNull(unavailableProducts);
        Guard.ThrowIf.Argument.IsNull(issues);

        SimplifiedProfile = simplifiedProfile;
        TypeNames = typeNames;
        ProductsCatalog = productsCatalog;
        UnavailableProducts = unavailableProducts;
        Issues = issues;
    }

    public JointElementsSelectionProfileSimplifiedForEditor SimplifiedProfile { get; }

    public JointElementTypeNames TypeNames { get; }

    public JointElementsProductsCatalog ProductsCatalog { get; }

    public UnavailableJointElementProducts UnavailableProducts { get; }

    public JointElementsSelectionProfileIssues Issues { get; }
}
