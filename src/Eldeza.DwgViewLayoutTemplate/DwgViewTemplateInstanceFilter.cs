/*
 * A named instance filter that holds an ordered list of family filters, exposed to generic
 * filtering code as IInstanceFilter. Equality compares the id, the name and the family filters in
 * order.
 */
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.Filtering;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.DwgViewLayoutTemplate;

public sealed class DwgViewTemplateInstanceFilter : IEquatable<DwgViewTemplateInstanceFilter>, IInstanceFilter
{
    public DwgViewTemplateInstanceFilter(DwgViewTemplateInstanceFilterId? id, string name,
        ConstantList<DwgViewTemplateFamilyFilter> orderedFamilyFilters)
    {

        // The guards reject a default, uninitialised list and a null name. The id is left
        // unchecked and may be null.
        ThrowIf.Argument.IsStructNotInitialized(orderedFamilyFilters.IsValid);
        ThrowIf.Argument.IsNull(name);
        

        Id = id;
        Name = name;
        OrderedFamilyFilters = orderedFamilyFilters;
    }


    public DwgViewTemplateInstanceFilterId? Id { get; }

    public string Name { get; }

    public ConstantList<DwgViewTemplateFamilyFilter> OrderedFamilyFilters { get; }

    /// <summary>
    /// This is the same list seen as IFamilyFilter items, keeping its order.
    /// </summary>
    public IReadOnlyList<IFamilyFilter> FamilyFilters => OrderedFamilyFilters.AsReadOnly();

    public bool Equals(DwgViewTemplateInstanceFilter? other)
    {
        if (other is null) return false;
        if (ReferenceEquals(this, other)) return true;

        // String == compares ordinally. Two null ids are equal under the lifted comparison, while
        // a null id and a set id are not.
        return Id == other.Id
               && Name == other.Name
               && OrderedFamilyFilters.SequenceEqual(other.OrderedFamilyFilters);
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
            return true;

        return obj is DwgViewTemplateInstanceFilter filter && Equals(filter);
    }

    public override int GetHashCode() => HashCode.Combine(Id, Name, ConstantListUtils.GetHashCode(OrderedFamilyFilters));
}
