/*
 * Stores or discards one DatabaseLineTypeIds set per CadDatabaseId.
 */
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadPlatform.Drawing;

public interface IConcurrentLineTypeIdsCache
{
	void Set(CadDatabaseId databaseId, DatabaseLineTypeIds lineTypeIds);
	void Remove(CadDatabaseId databaseId);
}
