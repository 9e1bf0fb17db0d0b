// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a database object opened to read.
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Objects
{
    /// <summary>
    /// An object of a drawing database as the host hands it to reactors, to read only.
    /// </summary>
    public interface ICadDbObjectReadOnly
    {
        ObjectId Id { get; }

        /// <summary>The handle of the database the object is in.</summary>
        CadDatabaseCookie GetDatabase();
    }
}
