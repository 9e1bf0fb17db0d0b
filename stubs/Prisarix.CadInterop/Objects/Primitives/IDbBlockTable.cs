// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the block table of a drawing database.
using Prisarix.CadInterop.Objects;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// The block table; its model space record is the space record.
    /// </summary>
    public interface IDbBlockTable : IDbSymbolTable
    {
        ObjectId SpaceRecordId();
    }
}
