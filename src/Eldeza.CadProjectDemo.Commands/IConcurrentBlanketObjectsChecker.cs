/*
 * Reports whether a blanket object hides a given product instance on a given view.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadProjectDemo.Commands;

public interface IConcurrentBlanketObjectsChecker
{
    bool IsInstanceHiddenOnViewByBlanketObject(
        ProductInstanceId productInstanceId,
        ViewId viewId);
}
