using System;
using Eldeza.CadAutomaticTraceRouting.Commands.ViewModels;
using Eldeza.CadPlatform.Interceptors.Attributes;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Scaffolding;

namespace Eldeza.CadAutomaticTraceRouting.Commands;

/// <summary>
///     Defines view model of automatic trace variant selection.
/// </summary>
[AddLogCallInterceptor]
[GenerateDecorator]
[GenerateDecorator(typeof(GuardFromConcurrentDisposeForConcurrentSelectAutomaticTraceVariantViewModel))]
internal interface IConcurrentSelectAutomaticTraceVariantViewModel : IDisposable
{
	/// <summary>
	///     Gets collection of automatic trace variants.
	/// </summary>
	ConstantList<AutomaticTraceVariantViewModel> TraceVariants { get; }

	/// <summary>
	///     Gets or sets currently selected automatic trace variant.
	/// </summary>
	AutomaticTraceVariantViewModel? SelectedTraceVariant { get; set; }

	/// <summary>
	///     Gets value indicating whether selection is canceled.
	/// </summary>
	bool IsSelectionCanceled { get; set; }
}
