// Stand-in for the CAD host's interop library (Prisarix.CadInterop): an entity of a drawing database.
namespace Prisarix.CadInterop.Objects
{
    /// <summary>
    /// A drawn object with its id in its database.
    /// </summary>
    public interface ICadDbEntity
    {
        Primitives.ObjectId Id { get; }
    }
}
