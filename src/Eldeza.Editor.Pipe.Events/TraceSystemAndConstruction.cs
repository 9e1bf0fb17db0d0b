/*
 * Value type pairing a system product id with a construction instance id, used by the trace
 * commands and settings. IsInitialized is true only when the constructor ran, which lets the Guard
 * checks elsewhere reject a default(TraceSystemAndConstruction).
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;
using System;

namespace Eldeza.Editor.Pipe.Events;

[StructShouldBeCheckedBeforeUse(nameof(IsInitialized))]
public readonly struct TraceSystemAndConstruction : IEquatable<TraceSystemAndConstruction>
{
    public TraceSystemAndConstruction(ProductId systemId, ProductInstanceId constructionId)
    {
        SystemId = systemId;
        ConstructionId = constructionId;
        IsInitialized = true;
    }

    public ProductId SystemId { get; }

    public ProductInstanceId ConstructionId { get; }

    public bool IsInitialized { get; }

    /// <summary>
    /// Systems are compared only by model object id, while constructions use their full Equals;
    /// IsInitialized takes no part, so two default values are equal.
    /// </summary>
    public bool Equals(TraceSystemAndConstruction other) =>
        SystemId.EqualsByModelObjectId(other.SystemId) &&
        ConstructionId.Equals(other.ConstructionId);

    public override bool Equals(object? obj) => obj is TraceSystemAndConstruction tsc && Equals(tsc);

    /// <summary>
    /// The hash uses SystemId.ModelObjectId rather than SystemId, so it stays consistent with
    /// Equals.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(SystemId.ModelObjectId, ConstructionId);

    public static bool operator ==(TraceSystemAndConstruction left, TraceSystemAndConstruction right) => left.Equals(right);

    public static bool operator !=(TraceSystemAndConstruction left, TraceSystemAndConstruction right) => !(left == right);
}
