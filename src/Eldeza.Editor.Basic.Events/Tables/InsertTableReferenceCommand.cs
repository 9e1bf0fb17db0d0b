/*
 * Describes placing a table reference from a source view into a target view under a
 * transformation, as a fallible repository command without output.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Basic.Events.Tables;
public sealed class InsertTableReferenceCommand : IFallibleRepositoryCommand<EmptyOutput>
{
    public InsertTableReferenceCommand(ViewId sourceViewId, ViewId targetViewId, TransformationMatrix transformation)
    {
        // Only the matrix is null-checked; it throws before any property is set, while the view
        // ids pass unchecked.
        Guard.ThrowIf.Argument.IsNull(transformation);

        SourceViewId = sourceViewId;
        TargetViewId = targetViewId;
        Transformation = transformation;
    }

    public string Name => Strings.InsertTableReferenceCommand;

    public ViewId SourceViewId { get; }
    public ViewId TargetViewId { get; }
    public TransformationMatrix Transformation { get; }
}
