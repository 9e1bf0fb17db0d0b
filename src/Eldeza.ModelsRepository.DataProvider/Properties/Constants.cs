/*
 * Holds one public constant string, an assembly name used for DTO serialization.
 */
namespace Eldeza.ModelsRepository.DataProvider.Properties;

public static class Constants
{
    public const string DtoSerializationGeneratedAssemblyName = "Eldeza.ProtoBuf.RuntimeTypeModel";
}
