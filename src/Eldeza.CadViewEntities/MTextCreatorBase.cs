/*
 * Turns unit-bearing MTextData into CAD MText data, scaling lengths into drawing units, and hands
 * it with the drawing scale to the derived class's abstract TryCreate. The text style id comes
 * from the converter. Both scales are read from the view data entry on each call rather than
 * stored.
 */
using Eldeza.CadGeometryConverters;
using Eldeza.CadPlatform.Drawing;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Objects.Primitives.MText;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;
using JetBrains.Annotations;
using System.Runtime.CompilerServices;
using CadMTextData = Prisarix.CadInterop.Objects.Primitives.MText.MTextData;

namespace Eldeza.CadViewEntities;

/// <summary>
/// Abstract class, provides base logic for all MText creators
/// </summary>
public abstract class MTextCreatorBase
{
    /// <summary>
    /// Creates <see cref="MText"/> object using data and additional parameters
    /// </summary>
    /// <param name="mTextData">The information needed for creating <see cref="MText"/></param>
    [MustUseReturnValue]
    protected abstract IMText? TryCreate(CadMTextData mTextData, PositiveScalar dwgScale);

    /// <inheritdoc cref="MTextCreatorBase"/>
    protected MTextCreatorBase(ITextStyleToObjectIdConverter textStyleToObjectIdConverter,
        IDataCacheEntry<ISpaceDwgViewData> spaceDwgViewData)
    {
        Guard.ThrowIf.Argument.IsNull(spaceDwgViewData);
        Guard.ThrowIf.Argument.IsNull(textStyleToObjectIdConverter);

        _textStyleToObjectIdConverter = textStyleToObjectIdConverter;
        _spaceDwgViewData = spaceDwgViewData;
    }
    /// <inheritdoc cref="MTextCreator.TryCreate(MTextData)" />
    [MustUseReturnValue]
    public IMText? TryCreate(MTextData textData)
    {
        Guard.ThrowIf.Argument.IsNull(textData);

        var textStyleId = _textStyleToObjectIdConverter.GetTextStyleId(textData.TextStyle);
        var dwgScale = _spaceDwgViewData.GetDwgScaleOrDefault();

        // Only TextHeight uses the document scale. For example, 10 mm is 0.01 m, and with document
        // scale 50 and drawing scale 1000 it becomes 500.
        var documentScale = _spaceDwgViewData.GetDocumentScaleOrDefault();
        // Width and Height stay null when unset. Location is scaled by the drawing scale. Normal
        // and Direction are converted without scaling.
        var mTextData = new CadMTextData(textData.Text, textStyleId)
        {
            Width = textData.Width.HasValue
                ? textData.Width.Value.Meter.ValueInMeter() * dwgScale
                : null,
            Height = textData.Height.HasValue
                ? textData.Height.Value.Meter.ValueInMeter() * dwgScale
                : null,
            TextHeight = textData.TextHeight.Meter.ValueInMeter() * documentScale * dwgScale,
            BackgroundScaleFactor = textData.BackgroundScaleFactor,
            Location = textData.Location.ToCadPoint(dwgScale),
            Normal = textData.Normal.ToCadVector(),
            Direction = textData.Direction.ToCadVector(),
            AttachmentPoint = textData.AttachmentPoint,
            BackgroundFill = textData.BackgroundFill,
        };

        // The derived class decides creation and may return null, which callers must handle.
        return TryCreate(mTextData, dwgScale);
    }

    private readonly ITextStyleToObjectIdConverter _textStyleToObjectIdConverter;
    private readonly IDataCacheEntry<ISpaceDwgViewData> _spaceDwgViewData;
}
