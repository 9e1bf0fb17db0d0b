#nullable enable
namespace Eldeza.CadProjectDemo.Commands.Resources {
    using System;


    /// <summary>
    /// The folder's menu icons, read from <c>Images.resx</c>.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Images {
        private static global::System.Resources.ResourceManager? resourceMan;

        private static global::System.Globalization.CultureInfo? resourceCulture;

        internal Images() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.CadProjectDemo.Commands.Resources.Images", typeof(Images).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo? Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap? AddNewElement => (System.Drawing.Bitmap?)ResourceManager.GetObject("AddNewElement", resourceCulture);

        internal static System.Drawing.Bitmap? AddLeader => (System.Drawing.Bitmap?)ResourceManager.GetObject("AddLeader", resourceCulture);

        internal static System.Drawing.Bitmap? AddReferenceAndAttachedDocumentsRegister => (System.Drawing.Bitmap?)ResourceManager.GetObject("AddReferenceAndAttachedDocumentsRegister", resourceCulture);

        internal static System.Drawing.Bitmap? AddTraceAxis => (System.Drawing.Bitmap?)ResourceManager.GetObject("AddTraceAxis", resourceCulture);

        internal static System.Drawing.Bitmap? AddWorkingDrawingsRegister => (System.Drawing.Bitmap?)ResourceManager.GetObject("AddWorkingDrawingsRegister", resourceCulture);

        internal static System.Drawing.Bitmap? CaptureTableTemplate => (System.Drawing.Bitmap?)ResourceManager.GetObject("CaptureTableTemplate", resourceCulture);

        internal static System.Drawing.Bitmap? ExportModelToIFC => (System.Drawing.Bitmap?)ResourceManager.GetObject("ExportModelToIFC", resourceCulture);

        internal static System.Drawing.Bitmap? GraphicImport => (System.Drawing.Bitmap?)ResourceManager.GetObject("GraphicImport", resourceCulture);

        internal static System.Drawing.Bitmap? ImportCustomOptions => (System.Drawing.Bitmap?)ResourceManager.GetObject("ImportCustomOptions", resourceCulture);

        internal static System.Drawing.Bitmap? ImportGraphicsFromDwg => (System.Drawing.Bitmap?)ResourceManager.GetObject("ImportGraphicsFromDwg", resourceCulture);

        internal static System.Drawing.Bitmap? ImportGraphicsFromFile => (System.Drawing.Bitmap?)ResourceManager.GetObject("ImportGraphicsFromFile", resourceCulture);

        internal static System.Drawing.Bitmap? ImportModelFromIFC => (System.Drawing.Bitmap?)ResourceManager.GetObject("ImportModelFromIFC", resourceCulture);

        internal static System.Drawing.Bitmap? ImportToProject => (System.Drawing.Bitmap?)ResourceManager.GetObject("ImportToProject", resourceCulture);

        internal static System.Drawing.Bitmap? PlaceOnSheet => (System.Drawing.Bitmap?)ResourceManager.GetObject("PlaceOnSheet", resourceCulture);

        internal static System.Drawing.Bitmap? PlaceStamp => (System.Drawing.Bitmap?)ResourceManager.GetObject("PlaceStamp", resourceCulture);

        internal static System.Drawing.Bitmap? UpdateModelFromIFC => (System.Drawing.Bitmap?)ResourceManager.GetObject("UpdateModelFromIFC", resourceCulture);

        internal static System.Drawing.Bitmap? _2dView => (System.Drawing.Bitmap?)ResourceManager.GetObject("_2dView", resourceCulture);
    }
}
