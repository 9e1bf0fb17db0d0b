/*
 * Mask reference to a family field: GetValue hands the stored id to the provider's
 * GetPropertyValue, and the constructor rejects a null id.
 */
#nullable enable
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.TableView.DataProvider.References;

internal sealed class PropertyMaskReference : IMaskReference
{
    private readonly FamilyFieldIdInHierarchy _fieldIdInHierarchy;

    public PropertyMaskReference(FamilyFieldIdInHierarchy fieldIdInHierarchy)
    {
        Guard.ThrowIf.Argument.IsNull(fieldIdInHierarchy, nameof(fieldIdInHierarchy));

        _fieldIdInHierarchy = fieldIdInHierarchy;
    }

    public MaskReferenceValue GetValue(TableViewMaskReferenceValueProvider valueProvider)
    {
        return valueProvider.GetPropertyValue(_fieldIdInHierarchy);
    }
}
