/*
 * Holds the outcome of analysing an imported construction tree against the destination: an
 * optional minimal root, an optional existing root, the root candidates and the destination
 * constructions. The constructor checks only the two lists, and only that they are initialized;
 * either optional may be empty.
 */
using Eldeza.Constructions;
using Eldeza.Functional;
using Eldeza.Import.Constructions;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Import.CommandHandlers.IfcConstructions;

internal sealed class ImportedConstructionAnalysis
{
  public ImportedConstructionAnalysis(Optional<ImportedConstructionTree.NodeNumber> minimalRoot,
    Optional<ImportedConstructionRootCandidate> existingRoot,
    ConstantList<ImportedConstructionRootCandidate> rootCandidates,
    ConstantList<ConstructionInTree> destinationConstructions)
  {
    Guard.ThrowIf.Argument.IsStructNotInitialized(rootCandidates.IsValid, nameof(rootCandidates));
    Guard.ThrowIf.Argument.IsStructNotInitialized(destinationConstructions.IsValid, nameof(destinationConstructions));

    MinimalRoot = minimalRoot;
    ExistingRoot = existingRoot;
    RootCandidates = rootCandidates;
    DestinationConstructions = destinationConstructions;
  }

  /// <summary>
  /// When empty, the mapper returns an outcome without candidates.
  /// </summary>
  public Optional<ImportedConstructionTree.NodeNumber> MinimalRoot { get; }
  public Optional<ImportedConstructionRootCandidate> ExistingRoot { get; }
  public ConstantList<ImportedConstructionRootCandidate> RootCandidates { get; }
  public ConstantList<ConstructionInTree> DestinationConstructions { get; }
}
