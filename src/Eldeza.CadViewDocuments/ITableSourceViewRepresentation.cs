/*
 * Declares a view representation that carries the id of its source view.
 */
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewDocuments;

public interface ITableSourceViewRepresentation : IViewRepresentation
{
  ViewId SourceViewId { get; }
}
