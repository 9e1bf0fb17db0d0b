using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Помечает тип, не входящий в публичный API: он служит только своей сборке.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface | AttributeTargets.Enum, Inherited = false)]
public sealed class InternalAttribute : Attribute;
