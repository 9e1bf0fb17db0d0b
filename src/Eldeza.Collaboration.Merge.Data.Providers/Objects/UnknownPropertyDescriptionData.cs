/*
 * Property description data named by Strings.UnknownPropertyName and holding only its family
 * description. Reading FieldData throws NotSupportedException.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Providers.Resources;
using Eldeza.Collaboration.Merge.Data.ValueField;

namespace Eldeza.Collaboration.Merge.Data.Providers.Objects;

internal sealed record UnknownPropertyDescriptionData(IPredefinedFamilyDescriptionData FamilyDescription)
    : IPredefinedFamilyPropertyDescriptionData
{
    IFamilyDescriptionData IPropertyDescriptionData.FamilyDescription => FamilyDescription;
    public string Name => Strings.UnknownPropertyName;
    public ValueFieldData FieldData => throw new NotSupportedException();

    /// <summary>
    /// Record ToString prints members through this method, and defining it leaves FieldData out, so
    /// printing never runs the throwing getter.
    /// </summary>
    private bool PrintMembers(System.Text.StringBuilder builder)
    {
        builder.Append("FamilyDescription = ").Append(FamilyDescription);
        builder.Append(", Name = ").Append(Name);
        return true;
    }
}
