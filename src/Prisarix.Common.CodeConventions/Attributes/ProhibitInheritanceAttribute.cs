using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Помечает класс, от которого нельзя наследоваться (даже если он не запечатан).
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class ProhibitInheritanceAttribute : Attribute;
