// Stand-in for the CAD host's interop library (Prisarix.CadInterop): an opened database object.
namespace Prisarix.CadInterop.Objects
{
    /// <summary>
    /// A database object opened through the open service; closing it ends that opening.
    /// </summary>
    public interface ICadDbObject : ICadDbObjectReadOnly
    {
        void Close();

        /// <summary>Erases (or with false un-erases) the object, which must be open for write.</summary>
        void Erase(bool erasing = true);

        /// <summary>Whether the object is erased.</summary>
        bool IsErased();
    }
}
