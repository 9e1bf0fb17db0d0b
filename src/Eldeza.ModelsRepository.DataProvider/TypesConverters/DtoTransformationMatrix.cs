/*
 * Flattens a TransformationMatrix into twelve doubles for serialization and rebuilds it from them.
 * The constructor and ToTransformationMatrix must agree on the slot order. Only the translation
 * goes through a unit conversion, to meters; the axis vectors are stored as raw components.
 */
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Position3D = Prisarix.Common.ValueObjects.Common.Position3D;
using TransformationMatrix = Prisarix.Common.ValueObjects.Common.TransformationMatrix;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

[Serializable]
public sealed class DtoTransformationMatrix
{
    public DtoTransformationMatrix()
    {
    }

    public DtoTransformationMatrix(TransformationMatrix matrix)
    {
        Guard.ThrowIf.Argument.IsNull(matrix);
        // Fixed layout: slots 0–2 hold the translation in meters, 3–5 the X axis, 6–8 the Y axis
        // and 9–11 the Z axis. For example, translation (1 m, 2 m, 3 m) with unit axes along X, Y
        // and Z gives [1,2,3, 1,0,0, 0,1,0, 0,0,1].
        MatrixValues = new double[12];

        Position3D tetr = matrix.Translation;
        Prisarix.Common.ValueObjects.Common.Vector3 xAxisVector3 = matrix.XAxis;
        Prisarix.Common.ValueObjects.Common.Vector3 yAxisVector3 = matrix.YAxis;
        Prisarix.Common.ValueObjects.Common.Vector3 zAxisVector3 = matrix.ZAxis;

        MatrixValues[0] = ValueObjectsAccess.Meter.ValueInMeter(tetr.X);
        MatrixValues[1] = ValueObjectsAccess.Meter.ValueInMeter(tetr.Y);
        MatrixValues[2] = ValueObjectsAccess.Meter.ValueInMeter(tetr.Z);
        
        MatrixValues[3] = xAxisVector3.X;
        MatrixValues[4] = xAxisVector3.Y;
        MatrixValues[5] = xAxisVector3.Z;
        
        MatrixValues[6] = yAxisVector3.X;
        MatrixValues[7] = yAxisVector3.Y;
        MatrixValues[8] = yAxisVector3.Z;
        
        MatrixValues[9] = zAxisVector3.X;
        MatrixValues[10] = zAxisVector3.Y;
        MatrixValues[11] = zAxisVector3.Z;
    }

    public TransformationMatrix ToTransformationMatrix()
    {
        // A DTO made by the parameterless constructor and never filled has no array, so it is
        // refused here before any indexing. An array shorter than twelve entries instead raises
        // IndexOutOfRangeException at the first missing slot.
        if (MatrixValues == null)
        {
            throw new DtoWasNotInitException(ToString() ?? string.Empty);
        }
        
        // The stored doubles are read back as meters, matching the ValueInMeter conversion in the
        // constructor.
        Position3D pos = new (
            ValueObjectsAccess.Meter.FromMeter(MatrixValues[0]),
            ValueObjectsAccess.Meter.FromMeter(MatrixValues[1]), 
            ValueObjectsAccess.Meter.FromMeter(MatrixValues[2]));

        Prisarix.Common.ValueObjects.Common.Vector3 xAxisVector3 = new(
            MatrixValues[3],
            MatrixValues[4],
            MatrixValues[5]);
        
        Prisarix.Common.ValueObjects.Common.Vector3 yAxisVector3 = new(
            MatrixValues[6],
            MatrixValues[7],
            MatrixValues[8]);
        
        Prisarix.Common.ValueObjects.Common.Vector3 zAxisVector3 = new(
            MatrixValues[9],
            MatrixValues[10],
            MatrixValues[11]);
        
        return new TransformationMatrix(
            ref pos, 
            ref xAxisVector3, 
            ref yAxisVector3, 
            ref zAxisVector3);
    }

    /// <summary>
    /// Must hold at least twelve entries in the layout described in the constructor.
    /// </summary>
    public double[] MatrixValues { get; set; }
}
