/*
 * Bundles what an IFC import needs: the model file path, the project data transfer object and the
 * import parameters.
 */
using Eldeza.IfcImport.Primitives;

namespace Eldeza.Import.Commands;

public sealed record ImportIfcModelInfo(
  IfcModelFilePath IfcModelFilePath,
  IfcProjectDataTransferObject IfcProjectDto,
  IfcImportParameters ImportParameters);
