using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// Интерфейс, описывающий метод перевода pick-объекта в идентификатор области отображения экземпляра.
/// </summary>
public interface ISelectedEntityToViewRepresentationIdTranslator
{
  /// <summary>
  /// Пытается перевести pick-объект в идентификатор области отображения экземпляра.
  /// </summary>
  /// <param name="spaceRigidViewEntity">Pick-объект, представленный в форме графического Entity-объекта.</param>
  /// <param name="viewRepresentationId">Идентификатор области отображеня экземпляра.</param>
  /// <returns>Признак того, что удалось перевести pick-объект в идентификатор области отображения экземпляра.</returns>
  bool TryTranslate(
      SpaceRigidViewEntity spaceRigidViewEntity,
      out ProductInstanceOrFamilyId viewRepresentationId);
}
