using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Помечает структуру, значение которой может быть не инициализировано (например, <c>default</c>):
/// перед использованием его нужно проверить через названные свойства (<c>IsValid</c>,
/// <c>IsInitialized</c> и т.п.).
/// </summary>
[AttributeUsage(AttributeTargets.Struct, Inherited = false)]
public sealed class StructShouldBeCheckedBeforeUseAttribute : Attribute
{
    /// <summary>
    /// Создаёт отметку с именами свойств, через которые проверяется значение.
    /// </summary>
    public StructShouldBeCheckedBeforeUseAttribute(params string[] checkMemberNames)
    {
        CheckMemberNames = checkMemberNames;
    }

    /// <summary>
    /// Имена свойств структуры, истинность которых означает, что значение можно использовать.
    /// </summary>
    public string[] CheckMemberNames { get; }
}
