/*
 * Pairs a view representation with an object id as one value; as a record struct, two values are
 * equal only when both members are equal.
 */
using Eldeza.CadViewEntities;
using Prisarix.CadInterop.Objects.Primitives;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.CadViewDocuments
{
    public record struct ViewEntityInfo(IViewRepresentation ViewRepresentation, ObjectId ObjectId);
}
