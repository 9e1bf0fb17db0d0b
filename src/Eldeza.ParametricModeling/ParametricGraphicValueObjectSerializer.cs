/*
 * Stores a ParametricGraphicValue through FASTER's binary serializer reader and writer. The layout
 * is an Int32 connection point count, then for each point its name, its transformation, its
 * profile type as an Int32, and its width and height in meters. The surface area in square meters
 * comes last. The private Read helpers mirror the Write helpers field for field, so a change to
 * one side must be matched on the other.
 */
using FASTER.core;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ParametricModeling;

internal sealed class ParametricGraphicValueObjectSerializer : BinaryObjectSerializer<ParametricGraphicValue>
{
    public override void Deserialize(out ParametricGraphicValue obj)
    {
        var connectionPointsCount = reader.ReadInt32();
        // Entries are keyed by the stored point name, and a repeated name makes Add throw.
        var connectionPoints = new Dictionary<string, ConnectionPointInfo>(connectionPointsCount);
        for (var i = 0; i < connectionPointsCount; i++)
        {
            var name = reader.ReadString();
            var transformation = ReadTransformation();
            // Casting an Int32 to the enum does not check whether the value is defined.
            var profileType = (PipeProfileType) reader.ReadInt32();
            // Raw meter doubles are turned back into Length through Length.CreateOrThrow, and
            // height is read after width in the same order they are written.
            var width = Length.CreateOrThrow(ReadMeter());
            var height = Length.CreateOrThrow(ReadMeter());

            connectionPoints.Add(name, new ConnectionPointInfo(
                name,
                transformation,
                profileType,
                width,
                height));
        }

        var surfaceArea = Area.CreateOrThrow(ReadSquareMeter());

        obj = new ParametricGraphicValue(connectionPoints, surfaceArea);
    }

    public override void Serialize(ref ParametricGraphicValue obj)
    {
        Guard.ThrowIf.Argument.IsNull(obj);

        writer.Write(obj.ConnectionPoints.Count);
        // Each point's own Name is written rather than its dictionary key, and Deserialize uses
        // that name as the new key.
        foreach (var connectionPoint in obj.ConnectionPoints.Values)
        {
            writer.Write(connectionPoint.Name);
            WriteTransformation(connectionPoint.Transformation);
            writer.Write((int) connectionPoint.ProfileType);
            WriteMeter(connectionPoint.Width.Meter);
            WriteMeter(connectionPoint.Height.Meter);
        }

        // The surface area is written after all connection points, matching the read at the end of
        // Deserialize.
        WriteSquareMeter(obj.SurfaceArea.SquareMeter);
    }

    private TransformationMatrix ReadTransformation()
    {
        // Translation is read as X, Y, Z and then the X, Y and Z axes, the same order
        // WriteTransformation uses.
        var translation = new Position3D(
            ReadMeter(),
            ReadMeter(),
            ReadMeter());
        var xAxis = ReadVector3();
        var yAxis = ReadVector3();
        var zAxis = ReadVector3();

        return new TransformationMatrix(
            in translation,
            in xAxis,
            in yAxis,
            in zAxis);
    }

    private Meter ReadMeter()
    {
        // The stored double is taken as a value in meters.
        return ValueObjectsAccess.Meter.FromMeter(reader.ReadDouble());
    }

    private SquareMeter ReadSquareMeter()
    {
        return ValueObjectsAccess.SquareMeter.FromSquareMeter(reader.ReadDouble());
    }

    private Vector3 ReadVector3()
    {
        var x = reader.ReadDouble();
        var y = reader.ReadDouble();
        var z = reader.ReadDouble();

        return new Vector3(x, y, z);
    }

    /// <summary>
    /// Writes 12 doubles: three translation values in meters and three axis vectors of three
    /// components each. At 8 bytes per double that is 96 bytes, so each connection point takes 116
    /// bytes plus its name: 96 + 4 for the profile int + 16 for width and height.
    /// </summary>
    private void WriteTransformation(TransformationMatrix transformation)
    {
        WriteMeter(transformation.Translation.X);
        WriteMeter(transformation.Translation.Y);
        WriteMeter(transformation.Translation.Z);

        WriteVector3(transformation.XAxis);
        WriteVector3(transformation.YAxis);
        WriteVector3(transformation.ZAxis);
    }

    private void WriteMeter(Meter meter)
    {
        writer.Write(ValueObjectsAccess.Meter.ValueInMeter(meter));
    }

    private void WriteSquareMeter(SquareMeter squareMeter)
    {
        writer.Write(ValueObjectsAccess.SquareMeter.ValueInSquareMeter(squareMeter));
    }

    /// <summary>
    /// Components are written as raw doubles with no unit conversion, unlike the meter values.
    /// </summary>
    private void WriteVector3(Vector3 vector)
    {
        writer.Write(vector.X);
        writer.Write(vector.Y);
        writer.Write(vector.Z);
    }
}
