/*
 * Creates the repository commands, without running them, that insert the reference and attached
 * documents register on a sheet at a transformation or place it in a stamp. Its attribute
 * registers it per request within the project lifetime scope.
 */
using Eldeza.CadProjectDemo.Commands.Tables;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.Editor.Basic.Events.Documentation;

namespace Eldeza.CadProjectDemo.Commands.Documentation;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ReferenceAndAttachedDocumentsRegisterPlacementCommands
    : IReferenceAndAttachedDocumentsRegisterPlacementCommands, ITablePlacementCommands
{
    public IFallibleRepositoryCommand<RepositoryCommands.Base.EmptyOutput> CreateInsertCommand
    (
        ViewId               sheetId,
        TransformationMatrix transformation
    )
    {
        // A null transformation throws here before any command is built.
        Guard.ThrowIf.Argument.IsNull(transformation);

        return new InsertReferenceAndAttachedDocumentsRegisterCommand(sheetId, transformation);
    }

    public IFallibleRepositoryCommand<RepositoryCommands.Base.EmptyOutput> CreatePlaceInStampCommand(ViewId sheetId, FamilyId stampId)
    {
        return new PlaceReferenceAndAttachedDocumentsRegisterInStampCommand(sheetId, stampId);
    }
}
