/*
 * Reads named ObjectIds, hard pointers separately from plain ids, each returning a bool.
 */
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewEntities;

public interface IIdReader
{
	bool TryGetHardPointer(string name, out ObjectId id);
	bool TryGetObjectId(string name, out ObjectId id);
}
