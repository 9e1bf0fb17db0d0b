/*
 * Converts each product's static graphic into a compressible static graphic within one
 * transaction. For every product that has the static graphic family, its vertices and faces are
 * wrapped in a new mesh. That mesh and the graphic's color go to the replacer, which works through
 * the same access. Products without that family are skipped. The returned flag is the
 * transaction's success, and the output carries no data.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Import.Commands;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Import.CommandHandlers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentCompressAllGraphicsCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput, CompressAllGraphicsCommand>
{
    private readonly IConcurrentRepository _concurrentRepository;
    private readonly IConcurrentStaticGraphicsReplacer _staticGraphicsReplacer;

    public ConcurrentCompressAllGraphicsCommandHandler(IConcurrentRepository concurrentRepository, IConcurrentStaticGraphicsReplacer staticGraphicsReplacer)
    {
        Guard.ThrowIf.Argument.IsNull(staticGraphicsReplacer);
        Guard.ThrowIf.Argument.IsNull(concurrentRepository);
            
        _concurrentRepository = concurrentRepository;
        _staticGraphicsReplacer = staticGraphicsReplacer;
    }

    public bool TryHandle(CompressAllGraphicsCommand input, out EmptyOutput output)
    {
        // Output has no content, so it is set before the transaction whatever the outcome.
        output = default;
        return _concurrentRepository.TryExecuteTransaction(
            access =>
            {
                foreach(var product in access.GetProducts().ToReadOnly())
                {
                    if(product.TryGetPredefinedFamily<IStaticGraphic>(out var comp))
                    {
                        // Vertices, faces and color are read from the facade before the
                        // replacement call, which receives them as a fresh mesh.
                        var staticGraphic = comp.Facade();
                        _staticGraphicsReplacer.ReplaceStaticWithStaticCompressible(access, 
                            product, new Mesh.Mesh(staticGraphic.Vertices, staticGraphic.Faces),
                            staticGraphic.Color);

                    }
                }

            },
            new TransactionInfo(TransactionDescription.ConvertGraphics, TransactionMode.Default));
    }
}
