// Stand-in for the CAD host's interop library (Prisarix.CadInterop): an entity of a drawing database.
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Objects.Database
{
    /// <summary>
    /// A drawn object, owned by the block it was appended to.
    /// </summary>
    public class CadDbEntity : CadDbObject, ICadDbEntity
    {
        public ObjectId BlockId() => OwnerId;

        public CadDatabaseCookie GetDatabase() => new(Database.Id);
    }
}
