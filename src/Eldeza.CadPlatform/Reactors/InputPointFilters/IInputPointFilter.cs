/*
 * Takes filter parameters with the CAD environment and returns an InputPointFilterResult for the
 * input point.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Reactors.InputPointFiltering;

namespace Eldeza.CadPlatform.Reactors.InputPointFilters
{
    [PublicAPI]
    public interface IInputPointFilter
    {
        InputPointFilterResult ProcessInputPoint(CadEnvironment cadEnvironment, InputPointFilterParameters parameters);
    }
}
