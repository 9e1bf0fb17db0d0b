/*
 * A strongly typed id for a graphical layout matcher. It stores a FamilyId once in a readonly
 * field and hands it back through FamilyId(). The operators and Equals compare only ids of this
 * kind.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.DwgViewLayoutTemplate;

public readonly partial struct DwgViewTemplateGraphicalLayoutMatcherId : IEquatable<DwgViewTemplateGraphicalLayoutMatcherId>
{
    private readonly FamilyId _value;
    
    public DwgViewTemplateGraphicalLayoutMatcherId(in FamilyId value) => _value = value;

    public FamilyId FamilyId() => _value;

    public override bool Equals(object? obj)
    {
        // A boxed id of this type is passed on to the typed Equals. Null or any other object
        // compares unequal.
        if (obj is DwgViewTemplateGraphicalLayoutMatcherId otherId)
            return Equals(otherId);
        
        return false;
    }

    public static bool operator ==(DwgViewTemplateGraphicalLayoutMatcherId left, 
        DwgViewTemplateGraphicalLayoutMatcherId right) => left.Equals(right);

    public static bool operator !=(DwgViewTemplateGraphicalLayoutMatcherId left, 
        DwgViewTemplateGraphicalLayoutMatcherId right) => !(left == right);
}
