using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Marks a class written to be used from several threads at once.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class ConcurrencyImplementationAttribute : Attribute
{
}
