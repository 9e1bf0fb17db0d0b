/*
 * Opens or creates xBIM IFC stores with the given editor credentials and rejects null arguments.
 */
using Xbim.Common.Step21;
using Xbim.Ifc;
using Xbim.IO;

namespace Eldeza.IfcImportTool.Xbim5
{
    internal static class IfcModelProvider
    {
        internal static IfcStore Open(string filePath, XbimEditorCredentials editor)
        {
            Guard.ThrowIf.Argument.IsNull(filePath, nameof(filePath));
            Guard.ThrowIf.Argument.IsNull(editor, nameof(editor));
            // This sets the static model provider factory on every open, so the choice also
            // applies to other IfcStore calls in the process.
            IfcStore.ModelProviderFactory.UseHeuristicModelProvider();
            var xbimModel = IfcStore.Open(filePath, editor);
            Guard.ThrowIf.Argument.IsNull(xbimModel, nameof(xbimModel));
            return xbimModel;
        }

        internal static IfcStore Create(XbimEditorCredentials editor, XbimSchemaVersion xbimSchemaVersion)
        {
            Guard.ThrowIf.Argument.IsNull(editor, nameof(editor));
            // Creates an empty in-memory model of the requested schema.
            return IfcStore.Create(editor, xbimSchemaVersion, XbimStoreType.InMemoryModel);
        }
    }
}
