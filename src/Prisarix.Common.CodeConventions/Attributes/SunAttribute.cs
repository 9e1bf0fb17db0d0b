using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Marks code that departs from a rule of the code conventions: the rule's number, the version of
/// the conventions and the reason.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
public sealed class SunAttribute(int rule, string version, string reason) : Attribute
{
    /// <summary>
    /// The rule's number.
    /// </summary>
    public int Rule { get; } = rule;

    /// <summary>
    /// The version of the conventions.
    /// </summary>
    public string Version { get; } = version;

    /// <summary>
    /// Why the code departs from the rule.
    /// </summary>
    public string Reason { get; } = reason;
}
