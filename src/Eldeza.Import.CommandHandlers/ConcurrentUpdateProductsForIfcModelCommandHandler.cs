/*
 * Handles a command that updates or creates the products aggregating an imported IFC model, as one
 * repository transaction described by the info passed to the base class. TryExecute first checks
 * whether the model info and the imported project id allow an update from the file. Only if they
 * do does it hand the work and the write access to the injected applier.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.Import.Commands;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository;
using Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate;

namespace Eldeza.Import.CommandHandlers;

[InstancePerMatchingLifetimeScope( typeof( IProjectLifetimeTag ) )]
[SuppressMessage( "Style", "IDE1006:Naming Styles", Justification = "FP" )]
internal sealed class ConcurrentUpdateProductsForIfcModelCommandHandler : ConcurrentRollbackOnFailureCommandHandler<EmptyOutput, UpdateProductsFromIfcModelCommand>
{
    private readonly IConcurrentIfcModelStructureToRepositoryApplier _aggregatingProductsUpdater;

    public ConcurrentUpdateProductsForIfcModelCommandHandler( IConcurrentRepository concurrentRepository, IConcurrentIfcModelStructureToRepositoryApplier aggregatingProductsUpdater )
        : base( concurrentRepository, new TransactionInfo( TransactionDescription.FillProductPropertyFromIfcModelCommand, TransactionMode.Default ) )
    {
        Guard.ThrowIf.Argument.IsNull( concurrentRepository );
        Guard.ThrowIf.Argument.IsNull( aggregatingProductsUpdater );

        _aggregatingProductsUpdater = aggregatingProductsUpdater;
    }

    /// <summary>
    /// When this returns true, errorMessages may be null; output is always the default value.
    /// </summary>
    protected override bool TryExecute( UpdateProductsFromIfcModelCommand command, RepositoryWriteAccess writeAccess, out EmptyOutput output, [MaybeNullWhen( true )] out IReadOnlyList<string> errorMessages )
    {
        Guard.ThrowIf.Argument.IsNull( command );
        output = default;

        // If the check fails, the error messages from CanUpdateFromFile are returned unchanged and
        // the applier is not called.
        if ( !IfcModelAggregatingProducts.CanUpdateFromFile( command.ImportIfcModelInfo, command.ImportedIfcProjectId, out errorMessages ) )
        {
            return false;
        }

        // The applier's last out value is discarded; only its success flag and error messages
        // reach the caller.
        return _aggregatingProductsUpdater.UpdateOrCreateAggregatingProducts( command.ImportIfcModelInfo, writeAccess, command.IfcModelConstructionRootSource, out errorMessages, out _ );
    }
}
