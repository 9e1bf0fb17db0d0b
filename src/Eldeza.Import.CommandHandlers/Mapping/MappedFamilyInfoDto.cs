/*
 * Describes one mapped family: its name, which starts empty and rejects null, plus string-keyed
 * IFC property mappings and string values, both created empty.
 */
namespace Eldeza.Import.CommandHandlers.Mapping;

public sealed class MappedFamilyInfoDto
{
    public string FamilyName
    {
        get => _familyName;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            _familyName = value;
        }
    }

    public Dictionary<string, IfcPropertyInfoDto> PropertiesMappings { get; } = new();
    public Dictionary<string, string> PropertiesValues { get; } = new();

    private string _familyName = string.Empty;
}
