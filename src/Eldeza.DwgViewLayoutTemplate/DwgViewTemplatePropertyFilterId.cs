/*
 * A strongly typed id for a property filter. It wraps a FamilyId that FamilyId() returns, so
 * Equals and == compare only ids of this kind.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.DwgViewLayoutTemplate;

public readonly partial struct DwgViewTemplatePropertyFilterId : IEquatable<DwgViewTemplatePropertyFilterId>
{
    private readonly FamilyId _value;
    
    public DwgViewTemplatePropertyFilterId(in FamilyId value) => _value = value;
    public FamilyId FamilyId() => _value;

    public override bool Equals(object? obj)
    {
        // A boxed id of this type is unboxed for the typed Equals. Anything else is unequal.
        if (obj is DwgViewTemplatePropertyFilterId otherId)
            return Equals(otherId);
        
        return false;
    }

    public static bool operator ==(DwgViewTemplatePropertyFilterId left, DwgViewTemplatePropertyFilterId right) =>
        left.Equals(right);

    public static bool operator !=(DwgViewTemplatePropertyFilterId left, DwgViewTemplatePropertyFilterId right) =>
        !(left == right);
}
