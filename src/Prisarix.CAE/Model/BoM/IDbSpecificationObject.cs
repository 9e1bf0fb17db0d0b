using System.Collections.Generic;
using Prisarix.CAE.Model.Markers;

namespace Prisarix.CAE.Model.BoM
{
    /// <summary>
    /// Объект, выводимый в спецификацию.
    /// </summary>
    public interface IDbSpecificationObject
    {
        /// <summary>
        /// Вложенные объекты, выводимые в спецификацию вместе с объектом.
        /// </summary>
        List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo);

        /// <summary>
        /// Количество в спецификации
        /// </summary>
        double SpecCount { get; set; }

        /// <summary>
        /// Выводится ли объект в спецификацию
        /// </summary>
        bool IsSpec { get; set; }
    }
}
