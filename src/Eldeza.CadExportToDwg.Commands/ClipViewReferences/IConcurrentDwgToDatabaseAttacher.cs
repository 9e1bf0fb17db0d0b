/*
 * Contract for loading an exported DWG file into a destination database as a block named after
 * desiredBlockName.
 */
using Eldeza.CadPlatform;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadExportToDwg.Commands.ClipViewReferences
{
	internal interface IConcurrentDwgToDatabaseAttacher
	{
		bool TryAttach(
			CadEnvironment environment,
			CadDatabaseCookie destinationDatabase,
			string desiredBlockName,
			string exportedFilePath,
			out ObjectId attachedBlockTableRecordId);
	}
}
