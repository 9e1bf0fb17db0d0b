/*
 * Chooses, by type alone, the register that lists reference and attached documents; every value is
 * held by InsertDocumentationRegisterCommand.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Basic.Events.Documentation;

public sealed class InsertReferenceAndAttachedDocumentsRegisterCommand : InsertDocumentationRegisterCommand
{
    public InsertReferenceAndAttachedDocumentsRegisterCommand(
        ViewId targetViewId,
        TransformationMatrix transformation) : base(targetViewId, transformation)
    {
        Guard.ThrowIf.Argument.IsNull(transformation);
    }
}
