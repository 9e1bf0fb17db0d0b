/*
 * Adds a family, found by its facade id, to a product inside one repository transaction and
 * reports the result as a fallible output. TryHandle runs Execute inside the transaction and gets
 * its result back through a local variable that the lambda writes. It returns true only when the
 * transaction itself succeeds. Execute looks up the product, then the family among the
 * repository's family descriptions. If that search finds nothing, Execute asks the import helper
 * to import the program family and searches again. Each lookup or add failure becomes a Fail
 * output carrying a message, not a false return.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Families;
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.ServerUtils.ProgramRepository;

namespace Eldeza.Editor.Basic.Reactors.Families
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentAddFamilyToProductCommandHandler
        : IConcurrentRepositoryCommandHandler
            <IFallibleCommandOutput<EmptyOutput>, AddFamilyToProductCommand>
    {
        private readonly IConcurrentRepository _repository;
        private readonly IConcurrentProgramRepositoriesImportHelper _programRepositoriesImportHelper;
        
        public ConcurrentAddFamilyToProductCommandHandler(
            IConcurrentRepository repository,
            IConcurrentProgramRepositoriesImportHelper programRepositoriesImportHelper)
        {
            Guard.ThrowIf.Argument.IsNull(programRepositoriesImportHelper, nameof(programRepositoriesImportHelper));
            Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));

            _repository = repository;
            _programRepositoriesImportHelper = programRepositoriesImportHelper;
        }

        public bool TryHandle(AddFamilyToProductCommand input,
            [MaybeNullWhen(false)] out IFallibleCommandOutput<EmptyOutput> output)
        {
            Guard.ThrowIf.Argument.IsNull(input);

            // Captured by the lambda below, so it stays null if the transaction never runs the
            // lambda.
            IFallibleCommandOutput<EmptyOutput>? outputResult = null;
            if (_repository.TryExecuteTransaction(connection =>
                {
                    outputResult = Execute(connection, input);
                }, TransactionDescription.AddingFamily))
            {
                // After a successful transaction the lambda must have set a result, so a null here
                // makes the guard throw.
                Guard.ThrowIf.Variable.IsNull(outputResult);
                output = outputResult;
                return true;
            }

            // On a failed transaction any Fail output built inside the lambda is dropped, and the
            // caller only sees false and a null output, as MaybeNullWhen(false) allows.
            output = default;
            return false;
        }
        
        private IFallibleCommandOutput<EmptyOutput> Execute(RepositoryWriteAccess access, AddFamilyToProductCommand input)
        {
            // A missing product ends the command before any family search or import is tried.
            if (!access.TryGetProduct(input.ProductId, out var product))
            {
                return FallibleCommandOutput.Fail(RepositoryCommands.Base.Resources.Strings.CannotAccessProduct);
            }

            var readAccess = access.ReadAccess;
            // The first description whose facade id matches wins, and the result is null when none
            // matches.
            var familyDescription =
                readAccess.FamilyDescriptions.FirstOrDefault(d => d.FacadeId.Equals(input.FacadeId));


            {
                // The import is tried only after the local search fails. The repeated search is
                // identical, so it finds the family only if the import made it visible through
                // readAccess.
                if (familyDescription is null
                    && _programRepositoriesImportHelper.TryImportProgramFamily(input.FacadeId,
                        access.GetCloningRepositoryAccess()))
                {
                    familyDescription = readAccess.FamilyDescriptions.FirstOrDefault(d => d.FacadeId.Equals(input.FacadeId));
                }
                
                // Reached when the import fails, and also when it reports success but the second
                // search still finds nothing.
                if (familyDescription is null)
                {
                    return FallibleCommandOutput.Fail(Strings.CannotAccessFamily);
                }
            }

            // A product that refuses the family yields a Fail output, and the value returned
            // through the out parameter is not used.
            if (!product.TryAddFamily(familyDescription, out _))
            {
                return FallibleCommandOutput.Fail(Strings.AddFamilyToProductFailed);
            }

            return FallibleCommandOutput.Success();
        }
    }
}
