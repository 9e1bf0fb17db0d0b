using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantsPreviewSession;

internal sealed partial class AutomaticTracePreviewSession
{
	/// <inheritdoc />
	public void SetVariantAtIndex(int index)
	{
		Guard.ThrowIf.Argument.OutOfRange(index, FirstVariantIndex, _viewRepresentationMediators.Count - 1, nameof(index));

		// The preview entity draws through the mediator it holds, so giving it another variant's
		// mediator shows that variant in place of the previous one.
		using var entityCookie = OpenService.OpenOrThrow<AutomaticTracePreviewEntity>(_previewEntityId, OpenMode.ForWrite);
		entityCookie.Object.SetMediator(_viewRepresentationMediators[index]);
	}
}
