using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Помечает структуру, значение по умолчанию (<c>default</c>) которой допустимо и имеет смысл
/// (например, «нет значения»), в отличие от структур, требующих проверки перед использованием.
/// </summary>
[AttributeUsage(AttributeTargets.Struct, Inherited = false)]
public sealed class NonCanonicalStructureAttribute : Attribute;
