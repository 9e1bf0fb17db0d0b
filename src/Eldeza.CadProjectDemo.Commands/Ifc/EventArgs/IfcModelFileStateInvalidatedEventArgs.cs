/*
 * Event data naming the imported IFC project whose model file state was invalidated.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadProjectDemo.Commands.Ifc.EventArgs;

internal sealed class IfcModelFileStateInvalidatedEventArgs : System.EventArgs
{
    public IfcModelFileStateInvalidatedEventArgs(ImportedIfcProjectId projectId)
    {
        ProjectId = projectId;
    }

    public ImportedIfcProjectId ProjectId { get; }
}
