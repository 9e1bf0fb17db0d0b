/*
 * Base for commands that insert a documentation register into a view: it keeps the target view and
 * a placement and supplies one shared Name. Subclasses pick the kind of register only by their
 * type.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Basic.Events.Documentation;

public abstract class InsertDocumentationRegisterCommand : IFallibleRepositoryCommand<EmptyOutput>
{
    protected InsertDocumentationRegisterCommand(
        ViewId targetViewId,
        TransformationMatrix transformation)
    {
        // A null transformation throws before either property is set.
        Guard.ThrowIf.Argument.IsNull(transformation);
        TargetViewId = targetViewId;
        Transformation = transformation;
    }

    public string Name => Strings.InsertDocumentationRegisterCommand;
    public ViewId TargetViewId { get; }
    public TransformationMatrix Transformation { get; }
}
