/*
 * A strongly typed id for a family filter that wraps a FamilyId, which FamilyId() returns. It
 * keeps this id kind apart from the other template ids when values are compared or passed around.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.DwgViewLayoutTemplate;

public readonly partial struct DwgViewTemplateFamilyFilterId : IEquatable<DwgViewTemplateFamilyFilterId>
{
    private readonly FamilyId _value;
    public DwgViewTemplateFamilyFilterId(in FamilyId value) => _value = value;

    public FamilyId FamilyId() => _value;

    public override bool Equals(object? obj)
    {
        // Only a boxed id of this same type reaches the typed Equals. Null or any other type is
        // unequal.
        if (obj is DwgViewTemplateFamilyFilterId otherId)
            return Equals(otherId);
        
        return false;
    }

    public static bool operator ==(DwgViewTemplateFamilyFilterId left, DwgViewTemplateFamilyFilterId right) 
        => left.Equals(right);
    
    public static bool operator !=(DwgViewTemplateFamilyFilterId left, DwgViewTemplateFamilyFilterId right) 
        => !(left == right);
}
