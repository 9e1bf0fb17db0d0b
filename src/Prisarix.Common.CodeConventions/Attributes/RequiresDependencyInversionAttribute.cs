using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Marks a static class whose callers should reach it through an abstraction injected in its place.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class RequiresDependencyInversionAttribute : Attribute
{
}
