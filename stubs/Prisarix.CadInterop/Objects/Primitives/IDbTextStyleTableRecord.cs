// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a text style of a drawing database.
using Prisarix.CadInterop.Objects;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// A text style: its name and font file.
    /// </summary>
    public interface IDbTextStyleTableRecord : ICadDbObject
    {
        ObjectId ObjectId { get; }

        string Name { get; }

        string FileName { get; set; }
    }
}
