/*
 * Describes an analysis of the constructions in an IFC model, run either to import into a
 * destination product or to update an already imported IFC project. The private constructor leaves
 * the two static factories as the only way to build it. Each factory records the purpose and fills
 * just the id that purpose needs, leaving the other id empty or default. Handlers read that id
 * back through the matching Try method, whose boolean result says which case applies.
 */
using Eldeza.Import.Commands.IfcModelConstructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Import.Commands.Resources;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Import.Commands;

public sealed class AnalyzeIfcModelConstructionsCommand : IFallibleRepositoryCommand<IfcModelConstructionAnalysis>
{
  private enum AnalysisPurpose
  {
    Import,
    Update
  }
  
  private readonly AnalysisPurpose _purpose;
  private readonly ProductId _destinationProductId;
  private readonly ImportedIfcProjectId _updatedIfcProjectId;
  
  private AnalyzeIfcModelConstructionsCommand(ImportIfcModelInfo importIfcModelInfo, AnalysisPurpose purpose,
    ProductId destinationProductId, ImportedIfcProjectId updatedIfcProjectId)
  {
    ImportIfcModelInfo = importIfcModelInfo;

    _purpose = purpose;
    _destinationProductId = destinationProductId;
    _updatedIfcProjectId = updatedIfcProjectId;
  }
  
  public string Name => Strings.AnalyzeIfcModelConstructionsCommand;

  public ImportIfcModelInfo ImportIfcModelInfo { get; }
  
  public static AnalyzeIfcModelConstructionsCommand ForImport(ImportIfcModelInfo importIfcModelInfo, ProductId destinationProductId)
  {
    Guard.ThrowIf.Argument.IsNull(importIfcModelInfo);
    // An import needs a non-empty destination product; the update factory stores default here
    // instead.
    Guard.ThrowIf.Argument.IsStructNotInitialized(!destinationProductId.IsEmpty());
    return new AnalyzeIfcModelConstructionsCommand(importIfcModelInfo, AnalysisPurpose.Import, destinationProductId, ImportedIfcProjectId.Empty);
  }

  public static AnalyzeIfcModelConstructionsCommand ForUpdate(ImportIfcModelInfo importIfcModelInfo, ImportedIfcProjectId updatedIfcProjectId)
  {
    Guard.ThrowIf.Argument.IsNull(importIfcModelInfo);
    // The updated project id is stored as given, and the destination product is left at default.
    return new AnalyzeIfcModelConstructionsCommand(importIfcModelInfo, AnalysisPurpose.Update, default, updatedIfcProjectId);
  }

  /// <summary>
  /// The out value is always assigned, so callers must test the returned flag. For a command built
  /// by ForUpdate, it returns false with the default product id.
  /// </summary>
  public bool TryGetDestinationProduct(out ProductId destinationProductId)
  {
    destinationProductId = _destinationProductId;
    return _purpose == AnalysisPurpose.Import;
  }

  /// <summary>
  /// This mirrors TryGetDestinationProduct. For an import command it returns false with
  /// ImportedIfcProjectId.Empty.
  /// </summary>
  public bool TryGetUpdatedIfcProject(out ImportedIfcProjectId updatedIfcProjectId)
  {
    updatedIfcProjectId = _updatedIfcProjectId;
    return _purpose == AnalysisPurpose.Update;
  }
}
