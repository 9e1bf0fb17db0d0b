/*
 * Supplies the MText creator that the trace preview's graphic controller needs. Its converter and
 * view data entry go to the base class, but any request to build multiline text fails.
 */
using Eldeza.CadViewEntities;
using Prisarix.CadInterop.Objects.Primitives.MText;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using MTextData = Prisarix.CadInterop.Objects.Primitives.MText.MTextData;

namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantsPreviewSession;

/// <summary>
/// MText creator whose TryCreate always throws NotImplementedException; it exists only to satisfy
/// the graphic controller's constructor.
/// </summary>
internal sealed class NotImplementedEldezaMTextCreator : MTextCreatorBase
{
    public NotImplementedEldezaMTextCreator(
        ITextStyleToObjectIdConverter textStyleToObjectIdConverter,
        IDataCacheEntry<ISpaceDwgViewData> spaceDwgViewData)
        : base(textStyleToObjectIdConverter, spaceDwgViewData)
    {
        // These checks run only after the base constructor has already received both arguments.
        ThrowIf.Argument.IsNull(spaceDwgViewData);
        ThrowIf.Argument.IsNull(textStyleToObjectIdConverter);
    }

    /// <summary>
    /// Neither the text data nor the scale is read; the call fails before any MText object exists.
    /// </summary>
    protected override IMText TryCreate(MTextData mTextData, PositiveScalar dwgScale)
    {
        throw new System.NotImplementedException();
    }
}
