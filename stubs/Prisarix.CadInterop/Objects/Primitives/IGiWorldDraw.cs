// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's world drawing context.
using Prisarix.CadInterop.Objects.Primitives.MText;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// What the host hands an entity to draw itself the same in every viewport.
    /// </summary>
    public interface IGiWorldDraw
    {
        IGiWorldGeometry Geometry();

        IGiSubEntityTraits SubEntityTraits();

        /// <summary>
        /// Draws a block table record's entities; false when the record could not be drawn.
        /// </summary>
        bool TryDrawBlockTableRecord(ObjectId blockTableRecordId);

        void DrawMText(MTextCookie text);

        /// <summary>
        /// What kind of draw the host is making.
        /// </summary>
        IGiContext Context();
    }
}
