using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.CadCommands;
using Eldeza.AutomaticTraceRouting.BasicData;
using Eldeza.Interceptors;

using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadAutomaticTraceRouting.Commands.ViewModels;

/// <summary>
/// The selection contract seen by the dialog. The implementation is also disposable and ends the
/// preview when disposed.
/// </summary>
internal interface IConcurrentSelectAutomaticTraceVariantViewModel
{
    /// <summary>
    /// Получает или задает значение, показывающее, что выбор был отменен.
    /// </summary>
    bool IsSelectionCanceled { get; set; }

    /// <summary>
    /// Получает список вариантов трасс.
    /// </summary>
    ConstantList<AutomaticTraceVariantViewModel> TraceVariants { get; }

    /// <summary>
    /// Получает или задает выбранный вариант трассы.
    /// </summary>
    AutomaticTraceVariantViewModel SelectedTraceVariant { get; set; }
}
