/*
 * A strongly typed id for an instance filter. It wraps a FamilyId that FamilyId() returns, and
 * equality of two ids is decided by the typed Equals.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.DwgViewLayoutTemplate;

public readonly partial struct DwgViewTemplateInstanceFilterId : IEquatable<DwgViewTemplateInstanceFilterId>
{
    private readonly FamilyId _value;
    public DwgViewTemplateInstanceFilterId(in FamilyId value) => _value = value;

    public FamilyId FamilyId() => _value;

    public override bool Equals(object? obj)
    {
        if (obj is DwgViewTemplateInstanceFilterId otherId)
            return Equals(otherId);
        
        return false;
    }

    public static bool operator ==(DwgViewTemplateInstanceFilterId left, DwgViewTemplateInstanceFilterId right) 
        => left.Equals(right);
    
    /// <summary>
    /// This is defined through ==, so the two operators cannot give conflicting answers.
    /// </summary>
    public static bool operator !=(DwgViewTemplateInstanceFilterId left, DwgViewTemplateInstanceFilterId right) 
        => !(left == right);
}
