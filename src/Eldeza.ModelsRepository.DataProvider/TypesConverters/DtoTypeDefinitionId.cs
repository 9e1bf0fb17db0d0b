/*
 * Serializable holder for a GUID list, which is an empty list unless set.
 */
namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

[Serializable]
public sealed class DtoTypeDefinitionId
{
    public List<Guid> Guids { get; init; } = new ();
}
