/*
 * Fills the comparer with its supported comparisons by creating one instance of each of seven
 * comparators and passing each to AddComparator in a fixed order.
 */
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ValueObjectsComparison.Comparators;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ValueObjectsComparison;

partial class EldezaValueObjectsComparer
{
    private void AddSupportedComparisons()
    {
        // Each comparator is a new, unwrapped instance; none of the logging wrappers is applied
        // here.
        AddComparator(new IntComparator());
        AddComparator(new LengthComparator());
        AddComparator(new KilogramComparator());
        AddComparator(new InstanceIdComparator());
        AddComparator(new InstanceIdCollectionComparator());
        AddComparator(new GraphicSymbolPathComparator());
        AddComparator(new GuidComparator());
    }
}
