using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Помечает статический класс, который содержит только методы расширения.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class ExtensionMethodsHolderClassAttribute : Attribute;
