/*
 * Writes named ObjectIds; TryAddHardPointer returns void, so callers cannot tell whether it added.
 */
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewEntities;

public interface IIdWriter
{
	void AddHardPointer(string name, ObjectId id);
	void TryAddHardPointer(string name, ObjectId id);
	void AddObjectId(string name, ObjectId id);
}
