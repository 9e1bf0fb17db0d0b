/*
 * Holds a view object id and that view's stamps in page order. Equality and hashing depend on the
 * order of the stamps.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Bim.Reactors.Documentation;

internal sealed class ViewStampsInPageOrder : IEquatable<ViewStampsInPageOrder>
{
    public ViewStampsInPageOrder
    (
        ModelObjectId viewObjectId,
        ConstantList<StampNumberingItem> stamps
    )
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(stamps.IsValid, nameof(stamps));

        ViewObjectId = viewObjectId;
        Stamps = stamps;
    }

    public ModelObjectId ViewObjectId { get; }

    public ConstantList<StampNumberingItem> Stamps { get; }

    public bool Equals(ViewStampsInPageOrder? other)
    {
        if (ReferenceEquals(this, other))
            return true;

        // SequenceEqual compares the stamps pairwise and in order, so the same stamps in a
        // different order are not equal.
        return other is not null &&
            ViewObjectId.Equals(other.ViewObjectId) &&
            Stamps.SequenceEqual(other.Stamps);
    }

    public override bool Equals(object? obj) =>
        Equals(obj as ViewStampsInPageOrder);

    /// <summary>
    /// Each stamp is folded into a running HashCode.Combine, so the hash depends on order just as
    /// Equals does. An empty list yields only the view id's hash.
    /// </summary>
    public override int GetHashCode()
    {
        var sum = ViewObjectId.GetHashCode();

        foreach (var stamp in Stamps)
            sum = HashCode.Combine(sum, stamp);

        return sum;
    }
}
