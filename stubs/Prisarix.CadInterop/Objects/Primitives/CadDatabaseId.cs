// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the id of a drawing database.
using System;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// Identifies one open database; equal ids name the same database.
    /// </summary>
    public sealed record CadDatabaseId(Guid Value)
    {
        public static CadDatabaseId New() => new(Guid.NewGuid());
    }
}
