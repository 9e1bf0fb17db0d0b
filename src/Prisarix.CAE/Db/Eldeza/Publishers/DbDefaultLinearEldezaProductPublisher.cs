using System.Collections.Generic;

namespace Prisarix.CAE.Db.Eldeza.Publishers
{
    /// <summary>
    /// Публикует запись как линейное изделие (учитываемое по длине): «Product.IsLinear» = true.
    /// </summary>
    /// <typeparam name="T">Тип записей</typeparam>
    public sealed class DbDefaultLinearEldezaProductPublisher<T> : EldezaProductPublisher<T> where T : class
    {
        /// <inheritdoc />
        public override IDictionary<string, object?> Publish(T record)
        {
            IDictionary<string, object?> properties = base.Publish(record);
            properties["Product.IsLinear"] = true;
            return properties;
        }
    }
}
