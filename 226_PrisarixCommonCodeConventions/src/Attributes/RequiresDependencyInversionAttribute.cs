using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Marks a class whose callers should reach it through an abstraction rather than call it directly.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class RequiresDependencyInversionAttribute : Attribute;
