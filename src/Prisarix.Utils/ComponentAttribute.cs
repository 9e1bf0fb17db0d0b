using System;

namespace Prisarix.Utils
{
    /// <summary>
    /// Помечает класс компонента платформы, который создаётся и регистрируется при запуске модуля.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ComponentAttribute : Attribute;
}
