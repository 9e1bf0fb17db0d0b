/*
 * Product shape of a table view profile read whole: the profile, its name, and the lists of its
 * columns, groups, column reflections and filters. The filters come as a general list plus
 * separate lists by family, by property condition, by property expression and by referenced
 * object.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Bim.Descriptions;

[ProductDescription]
public interface ITableViewProfileProductDescription : IProductDescription
{
    ITableViewProfile Profile { get; }

    IProductName Name { get; }

    IReadOnlyList<ITableViewColumnInfo> Columns { get; }

    IReadOnlyList<ITableViewGroup> Groups { get; }

    IReadOnlyList<ITableViewColumnReflection> Reflections { get; }

    IReadOnlyList<ITableViewFilter> Filters { get; }

    IReadOnlyList<ITableViewFilterByFamily> FiltersByFamily { get; }

    IReadOnlyList<ITableViewFilterByPropertyCondition> FiltersByPropertyConditions { get; }

    IReadOnlyList<ITableViewFilterByPropertyExpression> FiltersByPropertyExpressions { get; }

    IReadOnlyList<ITableViewFilterByReferencedObject> FiltersByReferencedObjects { get; }
}
