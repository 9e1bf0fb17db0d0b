/*
 * Holds one triangle as three zero-based vertex indices; AddOffset shifts all three by the same
 * amount.
 */
namespace Eldeza.IfcImportTool.Xbim5.Export.MeshBuilders
{
    internal readonly record struct MeshFace(int I1, int I2, int I3)
    {
        public MeshFace AddOffset(int offset)
        {
            return new MeshFace(I1 + offset, I2 + offset, I3 + offset);
        }
    }
}
