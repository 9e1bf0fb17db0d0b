using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// A sheet's frame and the table within it, in paper-independent form.
/// </summary>
public sealed record StampSheetArea(StampAreaSize InnerFrame, StampAreaSize TitleBlock);
