using System;
using System.Collections.Generic;
using System.Reflection;
using Prisarix.CAE.Db.Eldeza.Attributes;
using Prisarix.CAE.Db.Eldeza.EldezaPropertySetters;

namespace Prisarix.CAE.Db.Eldeza.Publishers
{
    /// <summary>
    /// Публикует запись базы как изделие Eldeza: каждое поле с <see cref="EldezaPropertyAttribute"/>
    /// переносится в свойство изделия своим установщиком.
    /// </summary>
    /// <typeparam name="T">Тип записей</typeparam>
    public abstract class EldezaProductPublisher<T> where T : class
    {
        /// <summary>
        /// Свойства изделия, построенные по записи.
        /// </summary>
        public virtual IDictionary<string, object?> Publish(T record)
        {
            Guard.ThrowIf.Argument.IsNull(record, nameof(record));
            var properties = new Dictionary<string, object?>();
            foreach (PropertyInfo property in record.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                foreach (EldezaPropertyAttribute attribute in property.GetCustomAttributes<EldezaPropertyAttribute>())
                {
                    var setter = (EldezaPropertySetter)Activator.CreateInstance(attribute.SetterType)!;
                    setter.Apply(properties, property.GetValue(record));
                }
            }
            return properties;
        }
    }
}
