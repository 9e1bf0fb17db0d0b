/*
 * Converts xbim geometry and styling values into Eldeza DTOs and colours, using the model's length
 * unit to scale positions to millimetres. Colours come either straight from an xbim colour or from
 * a mesh's shading style with a fallback. Placements and matrices become transformation DTOs whose
 * translation is scaled to millimetres and whose axes are left unscaled. A left-handed basis is
 * first made right-handed by negating one matrix row. A matrix that cannot be decomposed yields
 * identity axes.
 */
using Eldeza.GraphicPrimitives.DTO;
using Eldeza.IfcImport.Primitives;
using Prisarix.Extensions;
using Xbim.Common.Geometry;
using Xbim.Geometry.Engine.Interop;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;

namespace Eldeza.IfcImportTool.Xbim5;

internal sealed class IfcPrimitivesConverter
{
    private readonly IfcStore _model;
    private readonly XbimGeometryEngine _xbimGeometryEngine = new();

    #region Constructor

    public IfcPrimitivesConverter(IfcStore model)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));

        _model = model;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Model length-to-metres factor times 1000. For example, a model in metres (factor 1) gives
    /// 1000, and a model in millimetres (factor 0.001) gives 1.
    /// </summary>
    public double ToMmScaleFactor => _model.ModelFactors.LengthToMetresConversionFactor * 1000;

    #endregion

    #region Methods

    public Eldeza.CommonValueObjects.Color ConvertColor(XbimColour color)
    {
        Guard.ThrowIf.Argument.IsNull(color, nameof(color));

        // Each 0..1 component is scaled by 255 and truncated, so 0.5 becomes 127.
        var alpha = (byte)(byte.MaxValue * color.Alpha);
        var red = (byte)(byte.MaxValue * color.Red);
        var green = (byte)(byte.MaxValue * color.Green);
        var blue = (byte)(byte.MaxValue * color.Blue);
        return Eldeza.CommonValueObjects.Color.FromSRgb(red, green, blue, alpha);
    }

    public Eldeza.CommonValueObjects.Color ConvertColor(IfcMeshData ifcMesh, Eldeza.CommonValueObjects.Color mapColor)
    {
        Guard.ThrowIf.Argument.IsNull(ifcMesh, nameof(ifcMesh));
        Guard.ThrowIf.Argument.IsNull(mapColor, nameof(mapColor));

        // A null style, or a style without a surface colour, keeps the caller's map colour.
        var shading = ifcMesh.RenderStyle as IIfcSurfaceStyleShading;
        if (shading?.SurfaceColour is null)
            return mapColor;

        var red = ToByte(shading.SurfaceColour?.Red.Value) ?? byte.MaxValue;
        var green = ToByte(shading.SurfaceColour?.Green.Value) ?? byte.MaxValue;
        var blue = ToByte(shading.SurfaceColour?.Blue.Value) ?? byte.MaxValue;
        // IFC stores transparency rather than opacity, so alpha is 255 minus its byte.
        // Transparency 0.25 gives byte 63 and alpha 192. A missing transparency gives a fully
        // opaque 255.
        var alpha = (byte)(byte.MaxValue - (ToByte(shading.Transparency?.Value) ?? default(byte)));

        return Eldeza.CommonValueObjects.Color.FromSRgb(red, green, blue, alpha);
    }

    public TransformationDataTransferObject ToTransformationMatrix(IIfcObjectPlacement placement)
    {
        var xbimMatrix = _xbimGeometryEngine.ToMatrix3D(placement);
        // The handedness flag is not needed by placement callers and is discarded.
        return ToTransformationMatrix(xbimMatrix, out _);
    }

    public TransformationDataTransferObject ToTransformationMatrix(XbimMatrix3D matrix3D, out bool matrixWasLeftHanded)
    {
        XbimVector3D right, up, backward;
        // Only when decomposition succeeds are the matrix axes used. Otherwise the axes fall back
        // to the identity basis, though the translation is still read from the matrix.
        if (ForceMatrixLoadingAndCheckIfValid(ref matrix3D))
        {
            matrixWasLeftHanded = TransformToRightHandedIfNeeded(ref matrix3D);

            right = matrix3D.Right;
            up = matrix3D.Up;
            backward = matrix3D.Backward;
        }
        else
        {
            matrixWasLeftHanded = false;

            right = new XbimVector3D(1, 0, 0);
            up = new XbimVector3D(0, 1, 0);
            backward = new XbimVector3D(0, 0, 1);
        }

        var translation = matrix3D.Translation;
        // Only the translation is scaled to millimetres; the axis vectors pass through unchanged.
        return new(new(translation.X * ToMmScaleFactor, translation.Y * ToMmScaleFactor, translation.Z * ToMmScaleFactor),
            ToPosition3D(right), ToPosition3D(up), ToPosition3D(backward));
    }

    #endregion

    #region Helpers

    private static bool TransformToRightHandedIfNeeded(ref XbimMatrix3D matrix3D)
    {
        // For a right-handed basis, Backward × Right points along Up. For the identity this is
        // (0,1,0). A zero-length result (parallel or zero axes) leaves the matrix untouched.
        var checkRight = matrix3D.Backward.CrossProduct(matrix3D.Right);
        if (checkRight.Length.IsZero())
            return false;

        var checkRightNormalized = checkRight.Normalized();
        // Down dotted with the expected Up direction is positive only when Up is reversed, which
        // means the basis is left-handed.
        var isLeftHandedMatrix = matrix3D.Down.DotProduct(checkRightNormalized) > 0;
        if (!isLeftHandedMatrix)
            return false;

        // Negating the whole second row, including M24, reverses one axis and flips the basis to
        // right-handed. The caller then reads the corrected vectors.
        matrix3D.M21 = -matrix3D.M21;
        matrix3D.M22 = -matrix3D.M22;
        matrix3D.M23 = -matrix3D.M23;
        matrix3D.M24 = -matrix3D.M24;

        return isLeftHandedMatrix;
    }

    private Position3DDataTransferObject ToPosition3D(XbimVector3D vector3D)
        => new(vector3D.X, vector3D.Y, vector3D.Z);

    private byte? ToByte(object? value)
    {
        switch (value)
        {
            case double doubleValue:
                // Floating values are treated as 0..1 fractions and truncated after scaling by
                // 255.
                return (byte)(byte.MaxValue * doubleValue);
            case float floatValue:
                return (byte)(byte.MaxValue * floatValue);
            // Strings are parsed as literal byte values without scaling, so "200" stays 200.
            // Unparsable strings fall through to null.
            case string stringValue when byte.TryParse(stringValue.ToString(), out var byteValue):
                return byteValue;
            default:
                return null;
        }
    }

    private static bool ForceMatrixLoadingAndCheckIfValid(ref XbimMatrix3D matrix3D)
    {
        // Decompose is called only for its success result; the scale, rotation and translation
        // outputs are discarded.
        return matrix3D.Decompose(out XbimVector3D scale, out XbimQuaternion rotation, out XbimVector3D translation);
    }

    #endregion
}
