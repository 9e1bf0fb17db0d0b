/*
 * Implements the pipe extractor's data step for products. With no IFC file name it returns an
 * empty IFC4 project DTO, with an empty GUID and empty collections and maps. Otherwise it opens
 * the file through IfcImporter and returns the structured entities. The importer is disposed once
 * the result has been produced.
 */
using System.Collections.Immutable;
using Eldeza.IfcImport.Primitives;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcImportTool.Xbim5;

public sealed class IfcProductsExtractor : IfcDataExtractorToPipe
{
    #region Constructor

    public IfcProductsExtractor(string? ifcFileName, PipeName pipeName, IClientDataTransferThroughPipe dataTransferThroughPipe)
        : base(ifcFileName, pipeName, dataTransferThroughPipe)
    {
        Guard.ThrowIf.Argument.IsNull(pipeName, nameof(pipeName));
        Guard.ThrowIf.Argument.IsNull(dataTransferThroughPipe, nameof(dataTransferThroughPipe));
    }

    #endregion

    #region Overrides of IfcDataExtractorToPipe

    protected override object ExtractData()
    {
        if (string.IsNullOrEmpty(IfcFileName))
            return new IfcProjectDataTransferObject(StringIfcGuid.Empty, IfcVersion.Ifc4, Array.Empty<ObjectInstanceDataTransferObject>(),
                Array.Empty<string>(), ImmutableDictionary<int, int>.Empty, ImmutableDictionary<int, int>.Empty,
                ImmutableDictionary<int, int>.Empty, ImmutableDictionary<int, int>.Empty);

        using var importer = new IfcImporter(IfcFileName);
        return importer.StructureEntities();
    }

    #endregion
}
