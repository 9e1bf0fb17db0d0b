using System;

namespace Eldeza.CodeConventions.Attributes;

/// <summary>
/// Помечает метод, результат которого нельзя оставлять без использования.
/// </summary>
[AttributeUsage(AttributeTargets.Method | AttributeTargets.ReturnValue, Inherited = false)]
public sealed class CheckResultIsUnusedAttribute : Attribute;
