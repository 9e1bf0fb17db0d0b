// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the block table of a drawing database.
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Objects.Database
{
    /// <summary>
    /// The blocks; the model space record is the space record.
    /// </summary>
    public sealed class DbBlockTable : DbSymbolTable, IDbBlockTable
    {
        public ObjectId SpaceRecordId() => GetAt(CadDatabase.ModelSpaceName, false);
    }
}
