/*
 * Holds a required connection point dictionary and surface area as one immutable state and gives
 * it value equality, so states built from equal data compare equal and hash alike.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider;

public sealed class ParametricGraphicState : IEquatable<ParametricGraphicState>
{
    public ParametricGraphicState(IReadOnlyDictionary<string, ConnectionPointInfo> connectionPoints, Area surfaceArea)
    {
        Guard.ThrowIf.Argument.IsNull(connectionPoints, nameof(connectionPoints));
        Guard.ThrowIf.Argument.IsNull(surfaceArea, nameof(surfaceArea));

        SurfaceArea = surfaceArea;
        ConnectionPoints = connectionPoints;
    }
    
    public IReadOnlyDictionary<string, ConnectionPointInfo> ConnectionPoints { get; }

    public Area SurfaceArea { get; }
    
    public bool Equals(ParametricGraphicState? other)
    {
        if (other == null) return false;
        if (ReferenceEquals(this, other)) return true;

        // Pairs are compared in the dictionary's enumeration order, so the same entries enumerated
        // in a different order make the states unequal.
        return ConnectionPoints.SequenceEqual(other.ConnectionPoints) &&
               SurfaceArea.Equals(other.SurfaceArea);
    }

    public override bool Equals(object? obj)
    {
        return Equals(obj as ParametricGraphicState);
    }
    
    public override int GetHashCode()
    {
        int hash = 0;
        
        // Starts from zero and folds in each key and value in enumeration order; an empty
        // dictionary leaves only the surface area in the hash.
        foreach (KeyValuePair<string, ConnectionPointInfo> pair in ConnectionPoints)
        {
            hash = HashCode.Combine(hash, pair.Key, pair.Value);
        }

        hash = HashCode.Combine(hash, SurfaceArea);
        return hash;
    }
}
