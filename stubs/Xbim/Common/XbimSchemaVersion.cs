// Stand-in for Xbim.Common.Step21 (Xbim toolkit, not served): schema ids of a STEP file.
namespace Xbim.Common.Step21
{
    /// <summary>The IFC schema a model is written in.</summary>
    public enum XbimSchemaVersion
    {
        Ifc4,
        Ifc4x1,
        Ifc2X3,
        Cobie2X4,
        Ifc4x3,
        Unsupported
    }
}
