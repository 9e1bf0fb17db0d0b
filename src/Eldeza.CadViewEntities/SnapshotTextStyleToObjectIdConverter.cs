/*
 * Resolves text styles to object ids through the DatabaseTextStyleIds given at construction.
 * MTextCreatorBase uses it to pick the style of new MText.
 */
using Eldeza.CadPlatform.Drawing;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;
using JetBrains.Annotations;

namespace Eldeza.CadViewEntities;

public sealed class SnapshotTextStyleToObjectIdConverter : ITextStyleToObjectIdConverter
{
    private readonly DatabaseTextStyleIds _textStyleIds;

    public SnapshotTextStyleToObjectIdConverter(DatabaseTextStyleIds textStyleIds)
    {
        Guard.ThrowIf.Argument.IsNull(textStyleIds);
        _textStyleIds = textStyleIds;
    }

    [MustUseReturnValue]
    public ObjectId GetTextStyleId(TextStyle? textStyle)
    {
        // The style is passed on as is, including null.
        return _textStyleIds.GetIdOrCurrent(textStyle);
    }
}
