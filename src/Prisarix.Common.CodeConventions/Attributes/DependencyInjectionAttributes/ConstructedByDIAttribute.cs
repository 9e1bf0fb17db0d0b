using System;

namespace Prisarix.Common.CodeConventions.Attributes.DependencyInjectionAttributes;

/// <summary>
/// Marks a class that only the container constructs.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class ConstructedByDIAttribute : Attribute;
