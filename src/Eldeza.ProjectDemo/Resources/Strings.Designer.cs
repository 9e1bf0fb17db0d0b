#nullable enable
namespace Eldeza.ProjectDemo.Resources {
    using System;


    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Strings {
        private static global::System.Resources.ResourceManager? resourceMan;

        private static global::System.Globalization.CultureInfo? resourceCulture;

        internal Strings() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.ProjectDemo.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo? Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add 2D view.
        /// </summary>
        internal static string Add2DView => ResourceManager.GetString("Add2DView", resourceCulture) ?? throw new NullReferenceException("Resource string Add2DView is null");

        /// <summary>
        ///   Looks up a localized string similar to Add 3D view.
        /// </summary>
        internal static string Add3DView => ResourceManager.GetString("Add3DView", resourceCulture) ?? throw new NullReferenceException("Resource string Add3DView is null");

        /// <summary>
        ///   Looks up a localized string similar to Add attached document.
        /// </summary>
        internal static string AddAttachedDocument => ResourceManager.GetString("AddAttachedDocument", resourceCulture) ?? throw new NullReferenceException("Resource string AddAttachedDocument is null");

        /// <summary>
        ///   Looks up a localized string similar to Add generic documentation sheet.
        /// </summary>
        internal static string AddGenericDocumentationSheet => ResourceManager.GetString("AddGenericDocumentationSheet", resourceCulture) ?? throw new NullReferenceException("Resource string AddGenericDocumentationSheet is null");

        /// <summary>
        ///   Looks up a localized string similar to Add main set document.
        /// </summary>
        internal static string AddMainSetDocument => ResourceManager.GetString("AddMainSetDocument", resourceCulture) ?? throw new NullReferenceException("Resource string AddMainSetDocument is null");

        /// <summary>
        ///   Looks up a localized string similar to Add main set sheet.
        /// </summary>
        internal static string AddMainSetSheet => ResourceManager.GetString("AddMainSetSheet", resourceCulture) ?? throw new NullReferenceException("Resource string AddMainSetSheet is null");

        /// <summary>
        ///   Looks up a localized string similar to Add reference document.
        /// </summary>
        internal static string AddReferenceDocument => ResourceManager.GetString("AddReferenceDocument", resourceCulture) ?? throw new NullReferenceException("Resource string AddReferenceDocument is null");

        /// <summary>
        ///   Looks up a localized string similar to Add specification.
        /// </summary>
        internal static string AddSpecification => ResourceManager.GetString("AddSpecification", resourceCulture) ?? throw new NullReferenceException("Resource string AddSpecification is null");

        /// <summary>
        ///   Looks up a localized string similar to Add table view.
        /// </summary>
        internal static string AddTableView => ResourceManager.GetString("AddTableView", resourceCulture) ?? throw new NullReferenceException("Resource string AddTableView is null");

        /// <summary>
        ///   Looks up a localized string similar to Apply view template.
        /// </summary>
        internal static string ApplyDwgViewTemplateCommand => ResourceManager.GetString("ApplyDwgViewTemplateCommand", resourceCulture) ?? throw new NullReferenceException("Resource string ApplyDwgViewTemplateCommand is null");

        /// <summary>
        ///   Looks up a localized string similar to Attached document addition.
        /// </summary>
        internal static string AttachedDocumentAddition => ResourceManager.GetString("AttachedDocumentAddition", resourceCulture) ?? throw new NullReferenceException("Resource string AttachedDocumentAddition is null");

        /// <summary>
        ///   Looks up a localized string similar to Attached document title:.
        /// </summary>
        internal static string AttachedDocumentTitle_ => ResourceManager.GetString("AttachedDocumentTitle_", resourceCulture) ?? throw new NullReferenceException("Resource string AttachedDocumentTitle_ is null");

        /// <summary>
        ///   Looks up a localized string similar to Copy view.
        /// </summary>
        internal static string CopyView => ResourceManager.GetString("CopyView", resourceCulture) ?? throw new NullReferenceException("Resource string CopyView is null");

        /// <summary>
        ///   Looks up a localized string similar to Delete documentation set.
        /// </summary>
        internal static string DeleteDocumentationSet => ResourceManager.GetString("DeleteDocumentationSet", resourceCulture) ?? throw new NullReferenceException("Resource string DeleteDocumentationSet is null");

        /// <summary>
        ///   Looks up a localized string similar to Delete product.
        /// </summary>
        internal static string DeleteProduct => ResourceManager.GetString("DeleteProduct", resourceCulture) ?? throw new NullReferenceException("Resource string DeleteProduct is null");

        /// <summary>
        ///   Looks up a localized string similar to Delete view.
        /// </summary>
        internal static string DeleteView => ResourceManager.GetString("DeleteView", resourceCulture) ?? throw new NullReferenceException("Resource string DeleteView is null");

        /// <summary>
        ///   Looks up a localized string similar to Designation:.
        /// </summary>
        internal static string Designation_ => ResourceManager.GetString("Designation_", resourceCulture) ?? throw new NullReferenceException("Resource string Designation_ is null");

        /// <summary>
        ///   Looks up a localized string similar to Document title:.
        /// </summary>
        internal static string DocumentTitle_ => ResourceManager.GetString("DocumentTitle_", resourceCulture) ?? throw new NullReferenceException("Resource string DocumentTitle_ is null");

        /// <summary>
        ///   Looks up a localized string similar to Document type code:.
        /// </summary>
        internal static string DocumentTypeCode_ => ResourceManager.GetString("DocumentTypeCode_", resourceCulture) ?? throw new NullReferenceException("Resource string DocumentTypeCode_ is null");

        /// <summary>
        ///   Looks up a localized string similar to Enter designation.
        /// </summary>
        internal static string EnterDesignation => ResourceManager.GetString("EnterDesignation", resourceCulture) ?? throw new NullReferenceException("Resource string EnterDesignation is null");

        /// <summary>
        ///   Looks up a localized string similar to Enter document title.
        /// </summary>
        internal static string EnterDocumentTitle => ResourceManager.GetString("EnterDocumentTitle", resourceCulture) ?? throw new NullReferenceException("Resource string EnterDocumentTitle is null");

        /// <summary>
        ///   Looks up a localized string similar to Enter document type code.
        /// </summary>
        internal static string EnterDocumentTypeCode => ResourceManager.GetString("EnterDocumentTypeCode", resourceCulture) ?? throw new NullReferenceException("Resource string EnterDocumentTypeCode is null");

        /// <summary>
        ///   Looks up a localized string similar to Enter name.
        /// </summary>
        internal static string EnterName => ResourceManager.GetString("EnterName", resourceCulture) ?? throw new NullReferenceException("Resource string EnterName is null");

        /// <summary>
        ///   Looks up a localized string similar to Enter sheet title.
        /// </summary>
        internal static string EnterSheetTitle => ResourceManager.GetString("EnterSheetTitle", resourceCulture) ?? throw new NullReferenceException("Resource string EnterSheetTitle is null");

        /// <summary>
        ///   Looks up a localized string similar to Generic documentation sheet addition.
        /// </summary>
        internal static string GenericDocumentationSheetAddition => ResourceManager.GetString("GenericDocumentationSheetAddition", resourceCulture) ?? throw new NullReferenceException("Resource string GenericDocumentationSheetAddition is null");

        /// <summary>
        ///   Looks up a localized string similar to Main set document addition.
        /// </summary>
        internal static string MainSetDocumentAddition => ResourceManager.GetString("MainSetDocumentAddition", resourceCulture) ?? throw new NullReferenceException("Resource string MainSetDocumentAddition is null");

        /// <summary>
        ///   Looks up a localized string similar to Main set sheet addition.
        /// </summary>
        internal static string MainSetSheetAddition => ResourceManager.GetString("MainSetSheetAddition", resourceCulture) ?? throw new NullReferenceException("Resource string MainSetSheetAddition is null");

        /// <summary>
        ///   Looks up a localized string similar to Move down.
        /// </summary>
        internal static string MoveDown => ResourceManager.GetString("MoveDown", resourceCulture) ?? throw new NullReferenceException("Resource string MoveDown is null");

        /// <summary>
        ///   Looks up a localized string similar to Move up.
        /// </summary>
        internal static string MoveUp => ResourceManager.GetString("MoveUp", resourceCulture) ?? throw new NullReferenceException("Resource string MoveUp is null");

        /// <summary>
        ///   Looks up a localized string similar to Name:.
        /// </summary>
        internal static string Name_ => ResourceManager.GetString("Name_", resourceCulture) ?? throw new NullReferenceException("Resource string Name_ is null");

        /// <summary>
        ///   Looks up a localized string similar to Open DWG.
        /// </summary>
        internal static string OpenDwg => ResourceManager.GetString("OpenDwg", resourceCulture) ?? throw new NullReferenceException("Resource string OpenDwg is null");

        /// <summary>
        ///   Looks up a localized string similar to Open specification.
        /// </summary>
        internal static string OpenSpecification => ResourceManager.GetString("OpenSpecification", resourceCulture) ?? throw new NullReferenceException("Resource string OpenSpecification is null");

        /// <summary>
        ///   Looks up a localized string similar to Reference document addition.
        /// </summary>
        internal static string ReferenceDocumentAddition => ResourceManager.GetString("ReferenceDocumentAddition", resourceCulture) ?? throw new NullReferenceException("Resource string ReferenceDocumentAddition is null");

        /// <summary>
        ///   Looks up a localized string similar to Reference document title:.
        /// </summary>
        internal static string ReferenceDocumentTitle_ => ResourceManager.GetString("ReferenceDocumentTitle_", resourceCulture) ?? throw new NullReferenceException("Resource string ReferenceDocumentTitle_ is null");

        /// <summary>
        ///   Looks up a localized string similar to Sheet title:.
        /// </summary>
        internal static string SheetTitle_ => ResourceManager.GetString("SheetTitle_", resourceCulture) ?? throw new NullReferenceException("Resource string SheetTitle_ is null");

        /// <summary>
        ///   Looks up a localized string similar to 2D view.
        /// </summary>
        internal static string View2D => ResourceManager.GetString("View2D", resourceCulture) ?? throw new NullReferenceException("Resource string View2D is null");

        /// <summary>
        ///   Looks up a localized string similar to 3D view.
        /// </summary>
        internal static string View3D => ResourceManager.GetString("View3D", resourceCulture) ?? throw new NullReferenceException("Resource string View3D is null");
    }
}
