using System.Drawing;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.TableView.DataVisualisation.ContextMenu;

/// <summary>
/// A command of the table view grid's context menu, run on the instances of the selected rows (written from the view
/// model, its caller).
/// </summary>
public interface ITableViewGridContextMenuItemProvider
{
    string CommandName { get; }

    Bitmap Icon { get; }

    bool CanExecute(ConstantSet<InstanceId> selectedInstances);

    void Execute(ConstantSet<InstanceId> selectedInstances);
}
