using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Помечает тип или член, который используется неявно (создаётся контейнером зависимостей,
/// вызывается через отражение или сгенерированным кодом), чтобы его не считали неиспользуемым.
/// </summary>
[AttributeUsage(AttributeTargets.All, Inherited = false)]
public sealed class UsedImplicitlyAttribute : Attribute;
