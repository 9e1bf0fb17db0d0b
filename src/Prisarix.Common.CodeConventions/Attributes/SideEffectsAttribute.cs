using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Помечает метод, указывая вид его побочных эффектов (по умолчанию — изменение состояния).
/// </summary>
[AttributeUsage(AttributeTargets.Method, Inherited = false)]
public sealed class SideEffectsAttribute : Attribute
{
    /// <summary>
    /// Создает пометку метода.
    /// </summary>
    /// <param name="kind">Вид побочных эффектов.</param>
    public SideEffectsAttribute(SideEffects kind = SideEffects.StateChange)
    {
        Kind = kind;
    }

    /// <summary>
    /// Вид побочных эффектов метода.
    /// </summary>
    public SideEffects Kind { get; }
}
