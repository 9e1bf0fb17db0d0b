/*
 * Replaces the mesh and color of the graphic on a product instance's product within one repository
 * transaction. Which replacer call it uses depends on the product's static graphic family.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Import.Commands;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;

namespace Eldeza.Import.CommandHandlers
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentReplaceGraphicWithImportedCommandHandler : Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<Eldeza.RepositoryCommands.Base.EmptyOutput, ReplaceGraphicWithImportedCommand>
    {
        private readonly ModelsRepository.IConcurrentRepository _concurrentRepository;
        private readonly IConcurrentStaticGraphicsReplacer _staticGraphicsReplacer;

        public ConcurrentReplaceGraphicWithImportedCommandHandler(
            ModelsRepository.IConcurrentRepository concurrentRepository,
            IConcurrentStaticGraphicsReplacer staticGraphicsReplacer)
        {
            ThrowIf.Argument.IsNull(staticGraphicsReplacer, nameof(staticGraphicsReplacer));
            ThrowIf.Argument.IsNull(concurrentRepository, nameof(concurrentRepository));
            _concurrentRepository = concurrentRepository;
            _staticGraphicsReplacer = staticGraphicsReplacer;
        }

        public bool TryHandle(ReplaceGraphicWithImportedCommand input, out Eldeza.RepositoryCommands.Base.EmptyOutput output)
        {
            ThrowIf.Argument.IsNull(input, nameof(input));

            // The transaction result is reported as the result of TryHandle.
            var succeeded = _concurrentRepository.TryExecuteTransaction(access =>
            {
                var source = access.GetProductInstance(input.ReplacingMeshId);
                var sourceProduct = source.Product;

                // A compressible static graphic takes priority and has its mesh and color replaced
                // directly. A plain static graphic is instead handed, with the transaction access,
                // to ReplaceStaticWithStaticCompressible. A product with neither family is left
                // unchanged, and the transaction still completes.
                if (sourceProduct.TryGetPredefinedFamily<IStaticGraphicCompressible>(out var compressibleSource))
                {
                    _staticGraphicsReplacer.ReplaceMeshAndColor(compressibleSource, input.Mesh, input.Color);
                }
                else if (sourceProduct.ContainsPredefinedFamilies<IStaticGraphic>())
                {
                    _staticGraphicsReplacer.ReplaceStaticWithStaticCompressible(access, sourceProduct, input.Mesh, input.Color);
                }
            }, TransactionDescription.EditingGraphicObject);

            // Output never carries data, so callers rely only on the returned bool.
            output = default;
            return succeeded;
        }
    }
}
