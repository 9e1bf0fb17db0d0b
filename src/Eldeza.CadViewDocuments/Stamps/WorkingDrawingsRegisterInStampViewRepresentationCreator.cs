/*
 * Creates representations of working drawings registers placed in stamps. The constructor only
 * passes its dependencies to the base creator, which performs the actual construction.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache.Documentation;

namespace Eldeza.CadViewDocuments.Stamps;

[InstancePerRequest<IApplicationLifetimeTag>]
internal sealed class WorkingDrawingsRegisterInStampViewRepresentationCreator : DocumentationRegisterInStampViewRepresentationCreatorBase<IWorkingDrawingsRegisterInStamp, IWorkingDrawingsRegisterInStampData>
{
    public WorkingDrawingsRegisterInStampViewRepresentationCreator(IConcurrentEventPublisher eventPublisher
        , IConcurrentStampPartsProvider stampPartsProvider
        , IConcurrentGraphicSymbolScalingMatrixCalculator scalingMatrixCalculator
        , ITableInStampKind<IWorkingDrawingsRegisterInStamp, IWorkingDrawingsRegisterInStampData> kind)
        : base(eventPublisher, stampPartsProvider, scalingMatrixCalculator, kind)
    {
        // These guards run after the base constructor, because the base call comes before the
        // body.
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(stampPartsProvider);
        Guard.ThrowIf.Argument.IsNull(scalingMatrixCalculator);
        Guard.ThrowIf.Argument.IsNull(kind);
    }
}
