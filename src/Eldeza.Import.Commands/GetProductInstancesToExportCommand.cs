/*
 * An infallible query that takes a product's model id and returns the ProductInstancesToExport for
 * it. The id is stored without checks.
 */
using Eldeza.Import.Commands.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Import.Commands;

public sealed class GetProductInstancesToExportCommand : IRepositoryCommand<ProductInstancesToExport>
{
  public GetProductInstancesToExportCommand(ModelId productId)
  {
    ProductId = productId;
  }

  public ModelId ProductId { get; }

  public string Name => Strings.GetProductInstancesToExport;
}
