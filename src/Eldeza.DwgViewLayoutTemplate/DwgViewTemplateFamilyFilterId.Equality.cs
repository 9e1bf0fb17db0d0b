namespace Eldeza.DwgViewLayoutTemplate;

public readonly partial struct DwgViewTemplateFamilyFilterId
{
    /// <summary>
    /// Equal when both wrap the same FamilyId.
    /// </summary>
    public bool Equals(DwgViewTemplateFamilyFilterId other) => _value.Equals(other._value);

    /// <summary>
    /// Must stay consistent with the typed Equals, so that equal ids produce equal hashes.
    /// </summary>
    public override int GetHashCode() => _value.GetHashCode();
}
