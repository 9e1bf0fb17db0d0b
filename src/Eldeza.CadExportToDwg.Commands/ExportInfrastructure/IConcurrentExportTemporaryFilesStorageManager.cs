/*
 * Reserves an ExportTemporaryFile. The clip exporter reads its FilePath and disposes it when
 * finished.
 */
namespace Eldeza.CadExportToDwg.Commands.ExportInfrastructure
{
	internal interface IConcurrentExportTemporaryFilesStorageManager
	{
		ExportTemporaryFile ReserveFile();
	}
}
