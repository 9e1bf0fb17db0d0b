using System;
using System.Collections.Generic;

namespace Prisarix.CAE.Db.Eldeza.EldezaPropertySetters
{
    /// <summary>
    /// Переносит значение поля записи базы в свойство изделия Eldeza с заданным именем.
    /// </summary>
    public abstract class EldezaPropertySetter
    {
        /// <summary>
        /// Имя свойства изделия
        /// </summary>
        public abstract string PropertyName { get; }

        /// <summary>
        /// Записывает значение поля в свойства изделия.
        /// </summary>
        public void Apply(IDictionary<string, object?> productProperties, object? value)
        {
            Guard.ThrowIf.Argument.IsNull(productProperties, nameof(productProperties));
            productProperties[this.PropertyName] = this.Convert(value);
        }

        /// <summary>
        /// Приводит значение поля к значению свойства изделия; по умолчанию значение не меняется.
        /// </summary>
        protected virtual object? Convert(object? value) => value;
    }
}
