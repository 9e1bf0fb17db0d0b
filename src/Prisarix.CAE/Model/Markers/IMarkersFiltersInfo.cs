using System.Collections.Generic;

namespace Prisarix.CAE.Model.Markers
{
    /// <summary>
    /// Фильтры маркеров, по которым строится спецификация.
    /// </summary>
    public interface IMarkersFiltersInfo
    {
        /// <summary>
        /// Имена маркеров, объекты которых попадают в спецификацию
        /// </summary>
        IReadOnlyCollection<string> Markers { get; }
    }
}
