/*
 * Supplies heap size upper-bound builders for the value types stored in parametric graphic data.
 * Builders for the four fixed-size types are made once into a constant dictionary at type
 * initialization and then reused. Only the connection point builder is made per call, because it
 * includes the point's name string.
 */
using Eldeza.FasterKV.FasterHeapSizeTracking;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ParametricModeling.PersistentCaches;

internal static class ParametricGraphicHeapSizeUpperBoundBuilderHelper
{
    private static readonly ConstantDictionary<Type, HeapSizeUpperBoundBuilder> SizeCache = InitSizeCache();

    public static HeapSizeUpperBoundBuilder AreaSizeBuilder() => SizeCache[typeof(Area)];

    public static HeapSizeUpperBoundBuilder ConnectionPointInfoSizeBuilder(ConnectionPointInfo connectionPoint)
    {
        Guard.ThrowIf.Argument.IsNull(connectionPoint);

        // A connection point counts as a reference type holding its name, one matrix, one profile
        // type and two lengths; the same cached Length builder serves both lengths.
        return HeapSizeUpperBoundBuilder.ForReferenceType<ConnectionPointInfo>(
            HeapSizeUpperBoundBuilderHelper.StringSizeBuilder(connectionPoint.Name),
            SizeCache[typeof(TransformationMatrix)],
            SizeCache[typeof(PipeProfileType)],
            SizeCache[typeof(Length)],
            SizeCache[typeof(Length)]);
    }

    private static ConstantDictionary<Type, HeapSizeUpperBoundBuilder> InitSizeCache()
    {
        // Capacity 4 matches the four entries added below.
        var builder = ConstantDictionary.CreateBuilder<Type, HeapSizeUpperBoundBuilder>(4);
        builder.Add(typeof(Area), InitAreaSizeBuilder());
        builder.Add(typeof(TransformationMatrix), InitTransformationMatrixSizeBuilder());
        builder.Add(typeof(PipeProfileType), InitPipeProfileTypeSizeBuilder());
        builder.Add(typeof(Length), InitLengthSizeBuilder());
        return builder.MoveToConstant();
    }

    private static HeapSizeUpperBoundBuilder InitAreaSizeBuilder()
    {
        // An Area is counted as a value that wraps an 8-byte SquareMeter.
        return HeapSizeUpperBoundBuilder.ForValueType<Area>(HeapSizeUpperBoundBuilder.ForValueType<SquareMeter>(8));
    }

    private static HeapSizeUpperBoundBuilder InitTransformationMatrixSizeBuilder()
    {
        // Nine doubles count 72 bytes and three doubles count 24, so the matrix struct carries 96
        // bytes inside the reference-type wrapper.
        var matrix = HeapSizeUpperBoundBuilder.ForValueType<Vector3>(9 * sizeof(double));
        var position = HeapSizeUpperBoundBuilder.ForValueType<Position3D>(3 * sizeof(double));
        return HeapSizeUpperBoundBuilder.ForReferenceType<TransformationMatrix>(
            HeapSizeUpperBoundBuilder.ForValueType<TransformationMatrixStruct>(matrix, position));
    }

    private static HeapSizeUpperBoundBuilder InitPipeProfileTypeSizeBuilder()
    {
        // The profile type is counted as a 4-byte value.
        return HeapSizeUpperBoundBuilder.ForValueType<PipeProfileType>(4);
    }

    private static HeapSizeUpperBoundBuilder InitLengthSizeBuilder()
    {
        // A Length is counted as a value that wraps an 8-byte Meter.
        return HeapSizeUpperBoundBuilder.ForValueType<Length>(HeapSizeUpperBoundBuilder.ForValueType<Meter>(8));
    }
}
