/*
 * Reads a project transfer object from a named pipe and, if an output file name was given, exports
 * it to IFC. It then writes a success result back through the same pipe. When the file name is
 * null, the data is still read but nothing is exported or written back.
 */
using Eldeza.IfcImport.Primitives;

namespace Eldeza.IfcImportTool.Xbim5.Export;

public sealed class IfcProductsSaver : IIfcCommandProcessor
{
    private readonly IClientDataTransferThroughPipe _dataTransferThroughPipe;
    private readonly string? _ifcFileName;
    private readonly PipeName _pipeName;

    public IfcProductsSaver(
        string? ifcFileName,
        PipeName pipeName,
        IClientDataTransferThroughPipe dataTransferThroughPipe)
    {
        Guard.ThrowIf.Argument.IsNull(pipeName);
        Guard.ThrowIf.Argument.IsNull(dataTransferThroughPipe);

        _ifcFileName = ifcFileName;
        _pipeName = pipeName;
        _dataTransferThroughPipe = dataTransferThroughPipe;
    }

    public async Task ExecuteAsync(CancellationToken cancellationToken)
    {
        // The read ignores the caller's token because CancellationToken.None is passed; the token
        // applies only to the reply written below.
        object? result = await _dataTransferThroughPipe
            .ReadDataAsync(_pipeName, CancellationToken.None)
            .ConfigureAwait(false);

        // This is a direct cast, so a payload of any other type throws InvalidCastException before
        // the null check.
        var ifcProjectDataTransferObject = (IfcProjectDataTransferObject?)result;

        if (ifcProjectDataTransferObject is null)
        {
            throw new InvalidOperationException("No data was received on client-side pipe");
        }

        if (_ifcFileName != null)
        {
            // The target schema comes from the received data's IfcVersion. A version that
            // IfcExporter does not support throws from its constructor, and no result is written.
            var ifcExporter = new IfcExporter(
                IfcVersionConverter.ToXbimVersion(ifcProjectDataTransferObject.IfcVersion));

            ifcExporter.ExportIfcProjectToFile(_ifcFileName, ifcProjectDataTransferObject);
            await _dataTransferThroughPipe.WriteDataAsync(
                _pipeName,
                IfcImportResult.FromData(true),
                cancellationToken).ConfigureAwait(false);
        }
    }
}
