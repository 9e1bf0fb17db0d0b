using System;
using System.ComponentModel;
using Prisarix.Scaffolding;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Represents instance identifier suggestion.
/// </summary>
[Localizable(false)]
public sealed class InstanceIdSuggestion : IEquatable<InstanceIdSuggestion>
{
    /// <exception cref = "ArgumentNullException">Thrown when <paramref name = "name"/> is null.</exception>            
    public InstanceIdSuggestion(InstanceId instanceId, string name)
    {
        // InstanceId is a struct and needs no check; Name must not be null because Equals and
        // GetHashCode dereference it.
        Guard.ThrowIf.Argument.IsNull(name);

        InstanceId = instanceId;
        Name = name;
    }

    /// <value>
    /// Contains identifier of the instance.
    /// </value>
    public InstanceId InstanceId { get; }

    /// <value>Contains name of the instance.</value>
    public string Name { get; }

    /// <value>Returns string representation of this suggestion.</value>
    public override string ToString() => $"{Name} ({InstanceId})";

    /// <summary>
    /// Equality comparer.
    /// </summary>            
    public bool Equals(InstanceIdSuggestion other)
    {
        if (other == null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Ordinal comparison is case-sensitive and matches the ordinal hash, so equal suggestions
        // always hash alike.
        return InstanceId.Equals(other.InstanceId) && Name.Equals(other.Name, StringComparison.Ordinal);
    }

    /// <summary>
    /// Equality comparer.
    /// </summary>
    public override bool Equals(object obj)
    {
        return ReferenceEquals(this, obj) || obj is InstanceIdSuggestion suggestion && Equals(suggestion);
    }

    /// <summary>
    /// Returns hash code.
    /// </summary>           
    public override int GetHashCode()
    {
        // Combines both parts compared by Equals.
        return EqualityRoutine.HashCombine(InstanceId.GetHashCode(),
                                           Name.GetHashCode(StringComparison.Ordinal));
    }
}
