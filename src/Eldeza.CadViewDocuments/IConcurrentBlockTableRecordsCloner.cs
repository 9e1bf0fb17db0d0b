/*
 * Declares a try-clone of a block table record from one database into another under a new name,
 * using a proxy cloning strategy and returning the new record id.
 */
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadViewDocuments;

public interface IConcurrentBlockTableRecordsCloner
{
  bool TryClone(
    ObjectId sourceRecordId,
    CadDatabaseCookie sourceDatabase,
    string destinationRecordName,
    CadDatabaseCookie destinationDatabase,
    OpenCadObjectService openCadObjectService,
    BlocksWithProxyCloningStrategy blocksWithProxyCloningStrategy,
    out ObjectId destinationRecordId
  );
}
