/*
 * The top-level view design template: a product id, a name and the ordered list of layout matchers
 * it applies. Equality and hashing both cover all three values, with the matchers compared in
 * sequence.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.DwgViewLayoutTemplate;

public sealed class ViewDesignTemplate : IEquatable<ViewDesignTemplate>
{
    public ViewDesignTemplate(ProductId templateId, string templateName, 
        ConstantList<DwgViewTemplateGraphicalLayoutMatcher> orderedMatchers)
    {
        // The guards reject a default, uninitialised matcher list and a null name. templateId has
        // no check.
        ThrowIf.Argument.IsStructNotInitialized(orderedMatchers.IsValid);
        ThrowIf.Argument.IsNull(templateName);
        
        TemplateId = templateId;
        TemplateName = templateName;
        OrderedMatchers = orderedMatchers;
    }

    public ProductId TemplateId { get; }
    
    public string TemplateName { get; }
    
    public ConstantList<DwgViewTemplateGraphicalLayoutMatcher> OrderedMatchers { get; }

    public bool Equals(ViewDesignTemplate? other)
    {
        if (other is null) return false;
        if (ReferenceEquals(this, other)) return true;

        // Names compare ordinally and matchers through SequenceEqual. Two templates holding the
        // same matchers in a different order are therefore unequal, which makes order part of a
        // template's identity.
        return TemplateId.Equals(other.TemplateId) 
               && TemplateName.Equals(other.TemplateName, StringComparison.Ordinal)
               && OrderedMatchers.SequenceEqual(other.OrderedMatchers);
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
            return true;
            
        return obj is ViewDesignTemplate template && Equals(template);
    }

    public override int GetHashCode() => HashCode.Combine(TemplateId, TemplateName, ConstantListUtils.GetHashCode(OrderedMatchers));
}
