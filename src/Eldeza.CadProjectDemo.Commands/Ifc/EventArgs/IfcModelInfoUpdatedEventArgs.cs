/*
 * Event data carrying the updated IFC model info, which must not be null.
 */
namespace Eldeza.CadProjectDemo.Commands.Ifc.EventArgs;

internal sealed class IfcModelInfoUpdatedEventArgs : System.EventArgs
{
    public IfcModelInfoUpdatedEventArgs(IfcModelInfo info)
    {
        Guard.ThrowIf.Argument.IsNull(info);

        Info = info;
    }

    public IfcModelInfo Info { get; }
}
