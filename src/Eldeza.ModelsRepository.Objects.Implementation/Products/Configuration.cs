/*
 * Repository root object for configuration data, exposing mutable and read-only configuration
 * interfaces and handing its identity, connection access and data descriptor to its base.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Objects.Implementation.Products;

[DataType("Configuration")]
public sealed class Configuration : RepositoryRootObject<ConfigurationData>, IConfiguration, IReadOnlyConfiguration
{
   public Configuration(
      InstanceId id,
      IRepositoryConnectionDataAccess connectionDataAccess,
      IDataDescriptor<Configuration, ConfigurationData, IConfiguration, IReadOnlyConfiguration> dataDescriptor)
      : base(id, connectionDataAccess, dataDescriptor)
   {
      // These checks run only after the base constructor has already received both arguments, so a
      // null reaches the base first.
      this.ThrowIf().Argument.IsNull(dataDescriptor);
      this.ThrowIf().Argument.IsNull(connectionDataAccess);
   }
}
