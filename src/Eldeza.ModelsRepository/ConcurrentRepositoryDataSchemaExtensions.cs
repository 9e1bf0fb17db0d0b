/*
 * Shortcut extensions that fetch the data descriptor a concurrent repository data schema holds for
 * product instances or for predefined families, using the interface type as the key.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ModelsRepository;

public static class ConcurrentRepositoryDataSchemaExtensions
{
  public static IDataDescriptor GetProductInstanceData(this IConcurrentRepositoryDataSchema dataSchema)
  {
    Guard.ThrowIf.Argument.IsNull(dataSchema, nameof(dataSchema));

    return dataSchema.GetData(typeof(IProductInstance));
  }

  public static IDataDescriptor GetPredefinedFamilyData(this IConcurrentRepositoryDataSchema dataSchema)
  {
    Guard.ThrowIf.Argument.IsNull(dataSchema, nameof(dataSchema));

    return dataSchema.GetData(typeof(IPredefinedFamily));
  }
}
