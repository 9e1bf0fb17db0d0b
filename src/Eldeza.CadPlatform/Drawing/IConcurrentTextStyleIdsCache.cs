/*
 * Stores or discards one DatabaseTextStyleIds set per CadDatabaseId.
 */
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadPlatform.Drawing;

public interface IConcurrentTextStyleIdsCache
{
	void Set(CadDatabaseId databaseId, DatabaseTextStyleIds textStyleIds);
	void Remove(CadDatabaseId databaseId);
}
