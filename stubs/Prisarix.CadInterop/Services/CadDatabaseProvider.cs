// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host service that hands out databases.
using System;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Services
{
    public sealed class CadDatabaseProvider
    {
        /// <summary>
        /// The handle of the database with the id; false when no database of the id is open (it was freed).
        /// </summary>
        public bool TryProvide(CadDatabaseId id, out CadDatabaseCookie database)
        {
            ArgumentNullException.ThrowIfNull(id);
            database = new CadDatabaseCookie(id);
            return Objects.Database.CadDatabase.IsOpen(id);
        }
    }
}
