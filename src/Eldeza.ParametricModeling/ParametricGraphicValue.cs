/*
 * Holds a graphic's connection points and surface area as a value and computes its estimated heap
 * size once, at construction. The constructor null-checks and stores both inputs, then derives
 * SizeInBytes. It does this by building one size builder per dictionary key and value, adding a
 * builder for the area, and combining them all under the builder for this record type.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.FasterKV;
using Eldeza.FasterKV.FasterHeapSizeTracking;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using System.Collections.Generic;
using static Eldeza.FasterKV.FasterHeapSizeTracking.HeapSizeUpperBoundBuilder;
using static Eldeza.FasterKV.FasterHeapSizeTracking.HeapSizeUpperBoundBuilderHelper;
using static Eldeza.ParametricModeling.PersistentCaches.ParametricGraphicHeapSizeUpperBoundBuilderHelper;

namespace Eldeza.ParametricModeling;

internal sealed record ParametricGraphicValue : IFasterValue
{
    public long SizeInBytes { get; }

    public IReadOnlyDictionary<string, ConnectionPointInfo> ConnectionPoints { get; }

    public Area SurfaceArea { get; }

    public ParametricGraphicValue(
        IReadOnlyDictionary<string, ConnectionPointInfo> connectionPoints,
        Area surfaceArea)
    {
        // Both arguments are checked before anything is stored, because CalculateSize runs inside
        // the constructor and enumerates ConnectionPoints.
        Guard.ThrowIf.Argument.IsNull(surfaceArea);
        Guard.ThrowIf.Argument.IsNull(connectionPoints);
        ConnectionPoints = connectionPoints;
        SurfaceArea = surfaceArea;
        // Computed last, once both properties are assigned; the size is not recalculated later.
        SizeInBytes = CalculateSize();
    }

    private long CalculateSize()
    {
        HeapSizeUpperBoundBuilder connectionPointsDictionarySizeBuilder = GetConnectionPointsDictionarySizeBuilder();
        HeapSizeUpperBoundBuilder surfaceAreaSizeBuilder = AreaSizeBuilder();

        return ForReferenceType<ParametricGraphicValue>(connectionPointsDictionarySizeBuilder, surfaceAreaSizeBuilder).Build();
    }

    private HeapSizeUpperBoundBuilder GetConnectionPointsDictionarySizeBuilder()
    {
        // Two slots per entry, one for the key and one for the value. For example, three
        // connection points give six builders, and an empty dictionary gives an empty array.
        HeapSizeUpperBoundBuilder[] operations = new HeapSizeUpperBoundBuilder[2 * ConnectionPoints.Count];
        int index = 0;

        foreach ((string key, ConnectionPointInfo value) in ConnectionPoints)
        {
            operations[index++] = StringSizeBuilder(key);
            operations[index++] = ConnectionPointInfoSizeBuilder(value);
        }

        return ForReferenceType<IReadOnlyDictionary<string, ConnectionPointInfo>>(operations);
    }
}
