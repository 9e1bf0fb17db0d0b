/*
 * Declares a callback invoked when views with the given ids are being removed.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewDocuments;

public interface IViewRemovingReactor
{
  void DocumentsRemoving(
    IReadOnlyCollection<ViewId> viewIds);
}
