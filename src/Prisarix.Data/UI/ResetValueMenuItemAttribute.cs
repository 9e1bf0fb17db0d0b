using System;

namespace Prisarix.Data.UI
{
    /// <summary>
    /// Добавляет к полю в окне свойств пункт меню «Сбросить значение» (к значению по умолчанию).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ResetValueMenuItemAttribute : Attribute;
}
