using Eldeza.CadViewEntities;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// Интерфейс, представляющий метод для работы со графикой семейства объектов в пространства модели.
/// </summary>
public interface ISpaceFamilyViewRepresentation : IViewRepresentation
{
  /// <summary>
  /// The family type that this representation draws.
  /// </summary>
  Type GetFamilyType();
}
