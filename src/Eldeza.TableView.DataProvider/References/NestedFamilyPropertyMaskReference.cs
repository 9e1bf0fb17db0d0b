/*
 * Mask reference to a nested family field: it gets its value by passing the stored field id to the
 * provider's GetPropertyValue, and a null id is rejected at construction.
 */
#nullable enable
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.TableView.DataProvider.References;

internal sealed class NestedFamilyPropertyMaskReference : IMaskReference
{
    private readonly NestedFamilyFieldIdInHierarchy _fieldIdInHierarchy;

    public NestedFamilyPropertyMaskReference(NestedFamilyFieldIdInHierarchy fieldIdInHierarchy)
    {
        Guard.ThrowIf.Argument.IsNull(fieldIdInHierarchy, nameof(fieldIdInHierarchy));

        _fieldIdInHierarchy = fieldIdInHierarchy;
    }

    public MaskReferenceValue GetValue(TableViewMaskReferenceValueProvider valueProvider)
    {
        return valueProvider.GetPropertyValue(_fieldIdInHierarchy);
    }
}
