/*
 * Command that sends the shell geometry of an IFC file over the pipe, reading it through
 * IfcImporter.
 */
using System.Collections.Generic;
using Eldeza.GraphicPrimitives.DTO;
using Eldeza.IfcImport.Primitives;

namespace Eldeza.IfcImportTool.Xbim5
{
    public sealed class IfcGeometryDataProcessExtractor
        : IfcDataExtractorToPipe
    {
        public IfcGeometryDataProcessExtractor(
            string ifcFileName,
            PipeName pipeName,
            IClientDataTransferThroughPipe dataTransferThroughPipe)
            : base(ifcFileName, pipeName, dataTransferThroughPipe)
        {
            Guard.ThrowIf.Argument.IsNull(pipeName, nameof(pipeName));
            Guard.ThrowIf.Argument.IsNull(dataTransferThroughPipe, nameof(dataTransferThroughPipe));
        }

        protected override object ExtractData()
        {
            // An empty file name yields an empty geometry list instead of opening a model.
            if (string.IsNullOrEmpty(IfcFileName))
            {
                return new TransformedGraphicViewDataTransferObject(new List<TransformedShellEntityDataTransferObject>());
            }
            using IfcImporter importer = new(IfcFileName);
            return importer.GetShellEntities();
        }
    }
}
