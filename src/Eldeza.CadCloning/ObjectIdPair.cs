/*
 * Pairs a cloned object's source id with its destination id.
 */
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadCloning
{
    internal readonly record struct ObjectIdPair(ObjectId SourceId, ObjectId DestinationId);
}
