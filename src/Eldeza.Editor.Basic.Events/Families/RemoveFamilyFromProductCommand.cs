/*
 * Immutable request to remove the family identified by a facade id from a product; it mirrors the
 * add-family command but is declared as a plain repository command, not a fallible one.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Basic.Events.Families;

public sealed class RemoveFamilyFromProductCommand : IRepositoryCommand<EmptyOutput>
{
    public RemoveFamilyFromProductCommand(ProductId productId, FamilyFacadeId facadeId)
    {
        ThrowIf.Argument.IsNull(facadeId);

        ProductId = productId;
        FacadeId = facadeId;
    }
    
    public string Name
    {
        get { return Strings.RemoveFamilyCommand; }
    }
    
    public ProductId ProductId { get; }

    public FamilyFacadeId FacadeId { get; }
}
