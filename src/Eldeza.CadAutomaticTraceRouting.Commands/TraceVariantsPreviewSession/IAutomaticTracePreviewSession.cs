using System;

namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantsPreviewSession;

/// <summary>
///     A preview of trace variants drawn in the view's drawing; disposing it erases the preview.
/// </summary>
internal interface IAutomaticTracePreviewSession : IDisposable
{
	/// <summary>
	///     Shows the variant at the given index among the variants that have drawing data.
	/// </summary>
	/// <param name="index">Index of the variant's representation.</param>
	void SetVariantAtIndex(int index);
}
