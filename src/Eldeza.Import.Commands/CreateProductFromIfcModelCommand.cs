/*
 * Requests creating a product from an imported IFC model inside the destination product's model.
 * It can optionally reuse a root construction and insert the result at a given product instance.
 * The handler returns the id of the imported IFC project.
 */
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.Functional;
using Eldeza.Import.Commands.IfcModelConstructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Import.Commands;

public sealed class CreateProductFromIfcModelCommand : ProductCommand, IFallibleRepositoryCommand<ImportedIfcProjectId>
{
  public CreateProductFromIfcModelCommand(ProductId destinationProductId, ImportIfcModelInfo importIfcModelInfo,
    Optional<IfcModelConstructionRootSource> ifcModelConstructionRootSource,
    Optional<ProductInstanceId> insertionTarget) : base(destinationProductId.ModelId)
  {
    Guard.ThrowIf.Argument.IsNull(importIfcModelInfo);
    // An insertion target is only allowed with a root source that names an existing root product.
    // With no target, any root source passes. With a target, an empty root Optional or a root
    // whose TryGetExistingRootProduct is false throws.
    Guard.ThrowIf.Precondition.Failed(!insertionTarget.HasValue || IsExistingRoot(ifcModelConstructionRootSource), "The insertion target goes only with an existing root construction");
    // A present target must also report IsValid; an absent one skips this check.
    Guard.ThrowIf.Precondition.Failed(!insertionTarget.HasValue || insertionTarget.Value.IsValid, "The insertion target must be initialized");

    ImportIfcModelInfo = importIfcModelInfo;
    IfcModelConstructionRootSource = ifcModelConstructionRootSource;
    InsertionTarget = insertionTarget;
  }

  public string Name => Strings.CreateProductFromIfcModelCommand;
  
  public ImportIfcModelInfo ImportIfcModelInfo { get; }
  
  public Optional<IfcModelConstructionRootSource> IfcModelConstructionRootSource { get; }
  
  public Optional<ProductInstanceId> InsertionTarget { get; }

  private static bool IsExistingRoot(Optional<IfcModelConstructionRootSource> rootSource)
  {
    return rootSource.HasValue && rootSource.Value.TryGetExistingRootProduct(out _);
  }
}
