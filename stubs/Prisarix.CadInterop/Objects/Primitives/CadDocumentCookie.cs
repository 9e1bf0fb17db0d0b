// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the handle of an open document.
using System;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// An open document: its file name and the id of its database.
    /// </summary>
    public sealed class CadDocumentCookie
    {
        public CadDocumentCookie(string name, CadDatabaseId databaseId)
        {
            Name = name ?? throw new ArgumentNullException(nameof(name));
            DatabaseId = databaseId ?? throw new ArgumentNullException(nameof(databaseId));
            Database = new CadDatabaseCookie(databaseId);
        }

        public string Name { get; }

        public CadDatabaseId DatabaseId { get; }

        /// <summary>
        /// The document's database.
        /// </summary>
        public CadDatabaseCookie Database { get; }

        public override string ToString() => Name;
    }
}
