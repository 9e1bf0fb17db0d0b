/*
 * Handles the command that adds imported graphics to a product inside a repository transaction
 * described as adding a graphic object. The static mesh entities of the command's graphic view are
 * added first. The parametric models follow, built with a variable-family factory created for a
 * short-lived child lifetime and the current write access. The handler reports success with an
 * empty error list.
 */
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Reactors.Product;
using Eldeza.Import.Commands;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.ServerUtils.ParametricGraphics;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Import.CommandHandlers
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentAddTransformedMeshCommandHandler : ConcurrentRollbackOnFailureProductCommandHandler<EmptyOutput, AddTransformedMeshesCommand>
    {
        private readonly ILifetime _lifetime;
        private readonly IFactory<RepositoryWriteAccess, IVariableFamilyFactory> _variableFamilyFactory;

        public ConcurrentAddTransformedMeshCommandHandler(IConcurrentRepository repository, ILifetime lifetime, IFactory<RepositoryWriteAccess, IVariableFamilyFactory> variableFamilyFactory)
            : base(repository, new TransactionInfo(TransactionDescription.AddingGraphicObject, TransactionMode.Default))
        {
            Guard.ThrowIf.Argument.IsNull(repository);
            Guard.ThrowIf.Argument.IsNull(lifetime);
            Guard.ThrowIf.Argument.IsNull(variableFamilyFactory);
            _lifetime = lifetime;
            _variableFamilyFactory = variableFamilyFactory;
        }

        protected override bool TryExecute(IProduct product, AddTransformedMeshesCommand command, RepositoryWriteAccess writeAccess, out EmptyOutput output, out IReadOnlyList<string>? errorMessages)
        {
            Guard.ThrowIf.Argument.IsNull(command);
            Guard.ThrowIf.Argument.IsNull(product);

            product.AddStaticGraphic(writeAccess, command.GraphicView.Entities.ToReadOnly());

            // The child lifetime scopes the factory and what it creates, and it is disposed right
            // after the parametric graphics are added, so the factory must not be used outside
            // this block.
            using(var lifetime = _lifetime.CreateLifetime())
            {
                var factory = _variableFamilyFactory.Create(lifetime, writeAccess);
                product.AddParametricGraphic(writeAccess, factory, command.ParametricModels.ToReadOnly());
            }

            // There is no result to return, and this method has no failure path of its own.
            output = default;
            errorMessages = Array.Empty<string>();
            return true;
        }
    }
}
