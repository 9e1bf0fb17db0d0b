/*
 * Writes an imported parametric graphic into an existing product inside one repository
 * transaction. TryHandle finds the product by id and overwrites the Data of its parametric graphic
 * family. AddVariablesFamilies then adds one custom family for each variable whose value is not
 * set by a function, and stores the variable's value in that family's first property. Every edit
 * goes through the same write access, so all of them belong to the same transaction.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Container;
using System.Diagnostics.CodeAnalysis;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.Import.Commands;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.CommonValueObjects;
using Eldeza.ServerUtils.ParametricGraphics;

namespace Eldeza.Import.CommandHandlers;

/// <summary>
/// One instance is shared within a matching project lifetime scope. AddVariablesFamilies uses
/// _lifetime to create its short-lived nested lifetimes.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentReplaceParametricGraphicCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput, ReplaceParametricGraphicCommand>
{
    private readonly ILifetime _lifetime;
    private readonly IConcurrentRepository _repository;
    private readonly IFactory<RepositoryWriteAccess, IVariableFamilyFactory> _variableFamilyFactory;

    public ConcurrentReplaceParametricGraphicCommandHandler( ILifetime lifetime, IConcurrentRepository repository, IFactory<RepositoryWriteAccess, IVariableFamilyFactory> variableFamilyFactory )
    {
        Guard.ThrowIf.Argument.IsNull( lifetime );
        Guard.ThrowIf.Argument.IsNull( repository );
        Guard.ThrowIf.Argument.IsNull( variableFamilyFactory );

        _lifetime = lifetime;
        _repository = repository;
        _variableFamilyFactory = variableFamilyFactory;
    }

    public bool TryHandle( ReplaceParametricGraphicCommand input, out EmptyOutput output )
    {
        Guard.ThrowIf.Argument.IsNull( input );

        // The command produces no result, so output is always the default value, whatever the
        // transaction outcome.
        output = default;
        return _repository.TryExecuteTransaction( writeAccess => {
            if ( !writeAccess.TryGetProduct( input.ProductId, out var product ) )
            {
                // An unknown product id ends the delegate without changes or an exception, and
                // nothing here marks that case as a failure.
                return;
            }

            if ( !product.TryGetPredefinedFamily<IParametricGraphic>( out var parametricGraphicFamily ) )
            {
                // A product without the parametric graphic family is not skipped the way a missing
                // product is. The exception is thrown from inside the transaction delegate.
                throw new InvalidOperationException( "Can't get family IParametricGraphic to product" );
            }
            parametricGraphicFamily
                .EditableFacade()
                .SetProperty( p => p.Data, input.Data );

            // Variable families are added after Data is set, through the same writeAccess, so both
            // changes are part of one transaction.
            AddVariablesFamilies( input, writeAccess, product );
        }, new TransactionInfo( TransactionDescription.ReplaceParametricGraphic, TransactionMode.Default ) );
    }

    private void AddVariablesFamilies( ReplaceParametricGraphicCommand command, RepositoryWriteAccess writeAccess, IProduct parametricGraphicProduct )
    {
        // The nested lifetime is disposed when this method returns, so the factory built from it
        // must not be kept past this call.
        using var nestedLifetime = _lifetime.CreateLifetime();
        IVariableFamilyFactory variableFamilyFactory = _variableFamilyFactory.Create( nestedLifetime, writeAccess );

        foreach ( ParametricGraphicVariable variable in command.ParametricGraphicVariables )
        {
            // Variables computed by a function get no family here; only variables with a plain
            // value are stored.
            if ( variable.ValueSetByFunction() )
            {
                continue;
            }
            ICustomFamilyDescription variableFamily = variableFamilyFactory.CreateVariableFamily( variable );

            // If the family cannot be added, the variable is skipped without any error.
            if ( parametricGraphicProduct.TryAddFamily( variableFamily.AsReadOnly(), out ProductFamily productFamily ) )
            {
                // This relies on the created variable family having at least one property. First
                // takes the first one as the value holder and would throw on an empty list.
                IPropertyInstance valueProperty = productFamily.GetProperties().First();
                // Unlocked where the description lets its lock change (a custom property's lock is fixed in this
                // build), so the imported value can be edited later.
                PropertyInstanceCopier.TrySetLockState( valueProperty, true );
                valueProperty.SetUntypedValue( variable.Value );
            }
        }
    }
}
