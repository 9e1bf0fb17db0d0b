/*
 * Asks for a product to be exported as an IFC project data transfer object, which the fallible
 * handler returns. The constructor rejects null export parameters or a null progress reporter,
 * while it stores the product id unchecked.
 */
using Eldeza.IfcImport.Primitives;
using Eldeza.Import.Commands.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Import.Commands;

public sealed class ExportProductToIfcCommand : IFallibleRepositoryCommand<IfcProjectDataTransferObject>
{
  public ExportProductToIfcCommand(ModelId productId, IfcExportParameters exportParameters, IIfcExportProgressReporter progressReporter)
  {
    Guard.ThrowIf.Argument.IsNull(exportParameters);
    Guard.ThrowIf.Argument.IsNull(progressReporter);

    ProductId = productId;
    ExportParameters = exportParameters;
    ProgressReporter = progressReporter;
  }

  public ModelId ProductId { get; }

  public IfcExportParameters ExportParameters { get; }

  public IIfcExportProgressReporter ProgressReporter { get; }

  public string Name => Strings.ExportComponentToIfc;
}
