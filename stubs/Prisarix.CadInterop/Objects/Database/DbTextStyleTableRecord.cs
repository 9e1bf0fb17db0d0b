// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a text style of a drawing database.
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Objects.Database
{
    /// <summary>
    /// A text style; its font file is empty until set.
    /// </summary>
    public sealed class DbTextStyleTableRecord : DbSymbolTableRecord, IDbTextStyleTableRecord
    {
        public DbTextStyleTableRecord(string name) : base(name)
        {
        }

        public ObjectId ObjectId => Id;

        public string FileName { get; set; } = string.Empty;
    }
}
