/*
 * Pairs an imported tree node chosen as root with its product's id.
 */
using Eldeza.Import.Constructions;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.CommandHandlers.IfcConstructions;

internal readonly record struct ImportedConstructionRootChoice(
  ImportedConstructionTree.Node ImportedRoot, ProductId RootProductId);
