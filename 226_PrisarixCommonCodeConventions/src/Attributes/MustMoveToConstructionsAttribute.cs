using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Marks a member that is to move to the constructions' part named by the attribute.
/// </summary>
[AttributeUsage(AttributeTargets.Method | AttributeTargets.Class, Inherited = false)]
public sealed class MustMoveToConstructionsAttribute(string part) : Attribute
{
    /// <summary>
    /// The part the member is to move to.
    /// </summary>
    public string Part { get; } = part;
}
