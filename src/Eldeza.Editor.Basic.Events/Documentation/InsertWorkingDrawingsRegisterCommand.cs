/*
 * Chooses, by type alone, the working-drawings register; the target view and placement are held by
 * the base class.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Basic.Events.Documentation;

public sealed class InsertWorkingDrawingsRegisterCommand : InsertDocumentationRegisterCommand
{
    public InsertWorkingDrawingsRegisterCommand(
        ViewId targetViewId,
        TransformationMatrix transformation) : base(targetViewId, transformation)
    {
        Guard.ThrowIf.Argument.IsNull(transformation);
    }
}
