/*
 * Immutable request to add the family identified by a facade id to a product, carried as a
 * fallible repository command whose output type is EmptyOutput.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Basic.Events.Families;

public sealed class AddFamilyToProductCommand : IFallibleRepositoryCommand<EmptyOutput>
{
    public AddFamilyToProductCommand(ProductId productId, FamilyFacadeId facadeId)
    {
        // Only the facade id is guarded; the product id is stored as given.
        ThrowIf.Argument.IsNull(facadeId);

        ProductId = productId;
        FacadeId = facadeId;
    }
    
    public string Name
    {
        get { return Strings.AddFamilyCommand; }
    }
    
    public ProductId ProductId { get; }

    public FamilyFacadeId FacadeId { get; }
}
