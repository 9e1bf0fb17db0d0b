namespace Eldeza.Import.CommandHandlers.Mapping;

/// <summary>
/// Gives the default IFC mapping read from the user's mapping file.
/// </summary>
public interface IIfcMapConfigLoader
{
    /// <summary>
    /// The mapping read from the file; null when the file is missing or unreadable.
    /// </summary>
    MappingInfoDto? MappingInfo { get; }
}
