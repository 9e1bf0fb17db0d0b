using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="IStamp"/> facades by their family and their property values.
/// </summary>
public static class StampEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(IStamp x, IStamp y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.FrameFormat, y.FrameFormat) &&
               Equals(x.TitleBlockForm, y.TitleBlockForm) &&
               Equals(x.InventoryStamp, y.InventoryStamp) &&
               Equals(x.ApprovalStamp, y.ApprovalStamp) &&
               Equals(x.PageNumberingStamp, y.PageNumberingStamp) &&
               Equals(x.PageNumber, y.PageNumber) &&
               Equals(x.PageNumberOverride, y.PageNumberOverride) &&
               Equals(x.SheetNumber, y.SheetNumber) &&
               Equals(x.SheetNumberOverride, y.SheetNumberOverride);
    }
}
