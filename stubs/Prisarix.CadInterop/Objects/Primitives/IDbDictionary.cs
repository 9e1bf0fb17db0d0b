// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a dictionary of a drawing database.
using Prisarix.CadInterop.Objects;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// A dictionary of named objects.
    /// </summary>
    public interface IDbDictionary : ICadDbObject
    {
        bool Has(string name);

        ObjectId GetAt(string name);
    }
}
