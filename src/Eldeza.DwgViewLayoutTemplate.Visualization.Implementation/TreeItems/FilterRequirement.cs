/*
 * Says whether a family filter is optional, obligatory or forbidden.
 */
namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;

internal enum FilterRequirement
{
    NotRequired,
    Obligatory,
    Forbidden
}
