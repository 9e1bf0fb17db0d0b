using System;

namespace Prisarix.Common.CodeConventions.Attributes.DecorationAttributes;

/// <summary>
/// Marks a type written by a source generator.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface, Inherited = false)]
public sealed class GeneratedSourceCodeAttribute : Attribute;
