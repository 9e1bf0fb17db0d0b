using System.Threading.Tasks;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Product.Gui.ViewModels
{
    /// <summary>
    /// Takes the instances the user selected in the product structure tree.
    /// </summary>
    public interface IConcurrentProductStructureViewModel
    {
        Task SelectionChangedAsync(ConstantSet<InstanceId> selectionsSet);
    }
}
