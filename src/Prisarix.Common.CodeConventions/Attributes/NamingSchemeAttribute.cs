using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Marks the naming scheme a type's member names follow.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = false)]
public sealed class NamingSchemeAttribute(NamingScheme scheme) : Attribute
{
    /// <summary>
    /// The scheme followed.
    /// </summary>
    public NamingScheme Scheme { get; } = scheme;
}
