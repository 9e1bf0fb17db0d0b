using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Помечает тип, экземпляры которого сравниваются по значению, а не по ссылке.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = false)]
public sealed class EquatableValueObjectAttribute : Attribute;
