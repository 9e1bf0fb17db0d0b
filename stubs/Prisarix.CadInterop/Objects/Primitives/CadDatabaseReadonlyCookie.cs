// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a read-only handle of an open drawing database.
using System;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// An open drawing database as the host hands it to reactors, to read only; known by its id.
    /// </summary>
    public sealed class CadDatabaseReadonlyCookie
    {
        public CadDatabaseReadonlyCookie(CadDatabaseId id)
        {
            Id = id ?? throw new ArgumentNullException(nameof(id));
        }

        public CadDatabaseId Id { get; }

        public override string ToString() => Id.ToString();
    }
}
