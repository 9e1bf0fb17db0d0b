using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Lists a code-analysis rule as not applied to <see cref="Target"/>, with the reason for it.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
public sealed class ListAttribute : Attribute
{
    public ListAttribute(Justification justification, string rule)
    {
        Justification = justification;
        Rule = rule;
    }

    public Justification Justification { get; }

    /// <summary>
    /// The rule's id and title.
    /// </summary>
    public string Rule { get; }

    /// <summary>
    /// The kind of code element the listing covers (a namespace and its descendants, a type, a member).
    /// </summary>
    public string? Scope { get; set; }

    /// <summary>
    /// The code element's documentation id.
    /// </summary>
    public string? Target { get; set; }
}
