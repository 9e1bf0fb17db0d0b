using System.Collections.Generic;
using Prisarix.Graphic.Interfaces;

namespace Prisarix.CAE.Db.Eldeza.Publishers
{
    /// <summary>
    /// Публикует запись с графикой: к свойствам изделия добавляется имя её 3D-вида («Graphic.Name»).
    /// </summary>
    /// <typeparam name="T">Тип записей</typeparam>
    public sealed class DbGraphicProviderEldezaProductPublisher<T> : EldezaProductPublisher<T> where T : class
    {
        /// <inheritdoc />
        public override IDictionary<string, object?> Publish(T record)
        {
            IDictionary<string, object?> properties = base.Publish(record);
            properties["Graphic.Name"] = (record as IDbGraphicProvider)?.Db3dView?.DbName;
            return properties;
        }
    }
}
