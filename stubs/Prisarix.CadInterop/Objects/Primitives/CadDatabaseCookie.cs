// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the handle of an open drawing database.
using System;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// An open drawing database, known by its id.
    /// </summary>
    public sealed class CadDatabaseCookie
    {
        public CadDatabaseCookie(CadDatabaseId id)
        {
            Id = id ?? throw new ArgumentNullException(nameof(id));
        }

        public CadDatabaseId Id { get; }

        public override string ToString() => Id.ToString();

        /// <summary>
        /// The same database, to read.
        /// </summary>
        public static implicit operator CadDatabaseReadonlyCookie(CadDatabaseCookie database) => new(database.Id);
    }
}
