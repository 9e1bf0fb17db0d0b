/*
 * Immutable settings for an IFC import: a set of type names to exclude and an optional mapping
 * profile product id.
 */
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Import.Commands;

public sealed class IfcImportParameters
{
  public IfcImportParameters(ConstantSet<string> excludedTypes, Optional<ProductId> mappingProfileId)
  {
    // A default-constructed ConstantSet fails this check, whereas an initialized empty one passes.
    Guard.ThrowIf.Argument.IsStructNotInitialized(excludedTypes.IsValid);

    ExcludedTypes = excludedTypes;
    MappingProfileId = mappingProfileId;
  }

  public ConstantSet<string> ExcludedTypes { get; }

  public Optional<ProductId> MappingProfileId { get; }
}
