using System.Collections.Generic;
using System.ComponentModel;

namespace Prisarix.Data
{
    /// <summary>
    /// Конвертер значения поля, предлагающий в окне свойств только значения из списка,
    /// который строится по объекту-владельцу.
    /// </summary>
    /// <typeparam name="TOwner">Тип владельца поля</typeparam>
    /// <typeparam name="TValue">Тип значения поля</typeparam>
    public abstract class ValueListConverter<TOwner, TValue> : TypeConverter where TOwner : class
    {
        /// <inheritdoc />
        public override bool GetStandardValuesSupported(ITypeDescriptorContext? context) => true;

        /// <inheritdoc />
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext? context) => true;

        /// <inheritdoc />
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext? context)
        {
            return new StandardValuesCollection(this.GetValues(context?.Instance as TOwner));
        }

        /// <summary>
        /// Допустимые значения поля для владельца (владелец может быть неизвестен — null).
        /// </summary>
        protected abstract List<TValue> GetValues(TOwner? obj);
    }
}
