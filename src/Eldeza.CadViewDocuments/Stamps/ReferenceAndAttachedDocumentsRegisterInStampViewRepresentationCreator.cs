/*
 * View representation creator for reference and attached documents registers placed in a stamp. It
 * only binds the base creator's type arguments and forwards the injected dependencies, with the
 * kind typed to the same register pair. A new instance is created per request. The base
 * constructor runs before this body and already rejects null dependencies, so construction fails
 * there before the checks below are reached.
 */
namespace Eldeza.CadViewDocuments.Stamps;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache.Documentation;
using static Guard.ThrowIf;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ReferenceAndAttachedDocumentsRegisterInStampViewRepresentationCreator
    : DocumentationRegisterInStampViewRepresentationCreatorBase<
        IReferenceAndAttachedDocumentsRegisterInStamp,
        IReferenceAndAttachedDocumentsRegisterInStampData
      > {

    public ReferenceAndAttachedDocumentsRegisterInStampViewRepresentationCreator(
        IConcurrentEventPublisher eventPublisher,
        IConcurrentStampPartsProvider stampPartsProvider,
        IConcurrentGraphicSymbolScalingMatrixCalculator scalingMatrixCalculator,
        ITableInStampKind<IReferenceAndAttachedDocumentsRegisterInStamp, IReferenceAndAttachedDocumentsRegisterInStampData> kind
    ) : base(
        eventPublisher,
        stampPartsProvider,
        scalingMatrixCalculator,
        kind
    ) {
        Argument.IsNull(eventPublisher, nameof(eventPublisher));
        Argument.IsNull(stampPartsProvider, nameof(stampPartsProvider));
        Argument.IsNull(scalingMatrixCalculator, nameof(scalingMatrixCalculator));
        Argument.IsNull(kind, nameof(kind));
    }
}
