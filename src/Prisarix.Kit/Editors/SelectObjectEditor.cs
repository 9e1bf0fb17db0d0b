using System;

namespace Prisarix.Kit.Editors
{
    /// <summary>
    /// Редактор свойства, открывающий для редактирования объект, выбранный по владельцу свойства.
    /// </summary>
    /// <typeparam name="TSelector">Способ выбора объекта</typeparam>
    public sealed class SelectObjectEditor<TSelector> where TSelector : IObjectSelector, new()
    {
        /// <summary>
        /// Объект, который редактирует редактор для владельца свойства.
        /// </summary>
        public object? GetEditedObject(object owner)
        {
            Guard.ThrowIf.Argument.IsNull(owner, nameof(owner));
            return new TSelector().Select(owner);
        }
    }
}
