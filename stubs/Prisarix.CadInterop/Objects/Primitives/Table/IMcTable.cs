// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a table entity of a drawing.
using System;

namespace Prisarix.CadInterop.Objects.Primitives.Table
{
    /// <summary>
    /// A table drawn in a block: its content is a snapshot (columns, sections, defaults, text styles).
    /// </summary>
    public interface IMcTable : ICadDbEntity
    {
        ObjectId ObjectId { get; }

        /// <summary>
        /// The table's content as last applied; null until one is.
        /// </summary>
        McTableSnapshot? Content { get; set; }

        /// <summary>
        /// Makes the document of the table's database the working one until the result is disposed.
        /// </summary>
        IDisposable MakeOwnDocumentWorking();

        void SetScale(double scale);

        /// <summary>
        /// Lays the table out again after its content, scale or origin changed.
        /// </summary>
        void Update();

        /// <summary>
        /// The height, in millimetres, the row of the given index (counted through the sections) is drawn at.
        /// </summary>
        double GetDrawnRowHeight(int rowIndex);

        void SetPageOrigin(int pageIndex, CadPoint3D origin);

        /// <summary>
        /// The origin of the page of the given index.
        /// </summary>
        CadPoint3D GetPageOrigin(int pageIndex);

        /// <summary>
        /// Erases (or with false un-erases) the table, which must be open for write.
        /// </summary>
        void Erase(bool erasing);
    }
}
