namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Represents named <see cref = "NestedFamilyFieldIdInHierarchy"/> instance
/// </summary>        
public readonly record struct NamedNestedFamilyFieldIdentifier
{
    /// <summary>
    /// Represents name of <see cref = "NestedFamilyFieldIdInHierarchy"/>
    /// </summary>
    public string Name { get; init; }

    /// <summary>
    /// Represents <see cref = "NestedFamilyFieldIdInHierarchy"/>
    /// </summary>
    public NestedFamilyFieldIdInHierarchy FamilyFieldIdentifier { get; init; }

    /// <summary>
    /// Nothing is checked, so Name may be null. Equality compares Name ordinally and the identifier
    /// by its ordered contents.
    /// </summary>
    public NamedNestedFamilyFieldIdentifier(string Name, NestedFamilyFieldIdInHierarchy FamilyFieldIdentifier)
    {
        this.Name=Name;
        this.FamilyFieldIdentifier=FamilyFieldIdentifier;
    }

    /// <summary>
    /// Deconstructs the identifier into its name and field identifier.
    /// </summary>
    public void Deconstruct(out string Name, out NestedFamilyFieldIdInHierarchy FamilyFieldIdentifier)
    {
        Name = this.Name;
        FamilyFieldIdentifier = this.FamilyFieldIdentifier;
    }
}
