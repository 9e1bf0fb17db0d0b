using Eldeza.CadViewEntities.TemporaryEntity;

namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantsPreviewSession;

/// <summary>
///     The temporary representation of one trace variant, drawn by the preview entity.
/// </summary>
internal interface IAutomaticTraceViewRepresentation : ITemporaryViewRepresentation
{
}
