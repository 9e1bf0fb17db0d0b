using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Marks the naming convention a type's name follows.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class NamingConventionAttribute(NamingConvention convention) : Attribute
{
    /// <summary>
    /// The convention followed.
    /// </summary>
    public NamingConvention Convention { get; } = convention;
}
