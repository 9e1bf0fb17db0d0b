/*
 * Mask reference for a sum: on each GetValue call it asks the value provider for the sum of its
 * stored SummationKind.
 */
#nullable enable
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.TableView.DataProvider.References;

internal sealed class SumMaskReference : IMaskReference
{
    private readonly SummationKind _summationKind;

    public SumMaskReference(SummationKind summationKind)
    {
        _summationKind = summationKind;
    }

    public MaskReferenceValue GetValue(TableViewMaskReferenceValueProvider valueProvider)
    {
        return valueProvider.GetSumValue(_summationKind);
    }
}
