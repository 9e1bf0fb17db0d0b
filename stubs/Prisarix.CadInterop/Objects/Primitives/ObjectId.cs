// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the id of an object in a drawing database.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// An object's handle within its database; the default value is the null id.
    /// </summary>
    public readonly record struct ObjectId(CadDatabaseId? DatabaseId, long Handle)
    {
        public static readonly ObjectId Null = default;

        public bool IsNull => DatabaseId is null;
    }
}
