namespace Eldeza.DwgViewLayoutTemplate.Visualization.Resources {
    using System;

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public partial class Strings {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        ///   Creates the resource class; its members are static.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.DwgViewLayoutTemplate.Visualization.Resources.Strings", typeof(Strings).Assembly);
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
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Copy the family filter.
        /// </summary>
        public static string CopyFamilyFilter {
            get {
                return ResourceManager.GetString("CopyFamilyFilter", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(CopyFamilyFilter)} is null");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Copy the instance filter.
        /// </summary>
        public static string CopyInstanceFilter {
            get {
                return ResourceManager.GetString("CopyInstanceFilter", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(CopyInstanceFilter)} is null");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Copy the property filter.
        /// </summary>
        public static string CopyPropertyFilter {
            get {
                return ResourceManager.GetString("CopyPropertyFilter", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(CopyPropertyFilter)} is null");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Paste the family filter.
        /// </summary>
        public static string PasteFamilyFilter {
            get {
                return ResourceManager.GetString("PasteFamilyFilter", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(PasteFamilyFilter)} is null");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Paste the instance filter.
        /// </summary>
        public static string PasteInstanceFilter {
            get {
                return ResourceManager.GetString("PasteInstanceFilter", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(PasteInstanceFilter)} is null");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Paste the property filter.
        /// </summary>
        public static string PastePropertyFilter {
            get {
                return ResourceManager.GetString("PastePropertyFilter", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(PastePropertyFilter)} is null");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nothing copied can be pasted into a family filter.
        /// </summary>
        public static string UnableToPasteToFamilyFilterDescription {
            get {
                return ResourceManager.GetString("UnableToPasteToFamilyFilterDescription", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(UnableToPasteToFamilyFilterDescription)} is null");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nothing copied can be pasted into a graphical layout.
        /// </summary>
        public static string UnableToPasteToGraphicalLayoutDescription {
            get {
                return ResourceManager.GetString("UnableToPasteToGraphicalLayoutDescription", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(UnableToPasteToGraphicalLayoutDescription)} is null");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nothing copied can be pasted into an instance filter.
        /// </summary>
        public static string UnableToPasteToInstanceFilterDescription {
            get {
                return ResourceManager.GetString("UnableToPasteToInstanceFilterDescription", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(UnableToPasteToInstanceFilterDescription)} is null");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nothing copied can be pasted into a property filter.
        /// </summary>
        public static string UnableToPasteToPropertyFilterDescription {
            get {
                return ResourceManager.GetString("UnableToPasteToPropertyFilterDescription", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(UnableToPasteToPropertyFilterDescription)} is null");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nothing copied can be pasted into a filter by a linked object&#x27;s property.
        /// </summary>
        public static string UnableToPasteToReferencedPropertyFilterDescription {
            get {
                return ResourceManager.GetString("UnableToPasteToReferencedPropertyFilterDescription", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(UnableToPasteToReferencedPropertyFilterDescription)} is null");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Remove the graphical layout.
        /// </summary>
        public static string RemoveLayout {
            get {
                return ResourceManager.GetString("RemoveLayout", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(RemoveLayout)} is null");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Remove the family filter.
        /// </summary>
        public static string RemoveFamilyFilter {
            get {
                return ResourceManager.GetString("RemoveFamilyFilter", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(RemoveFamilyFilter)} is null");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Remove the instance filter.
        /// </summary>
        public static string RemoveInstanceFilter {
            get {
                return ResourceManager.GetString("RemoveInstanceFilter", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(RemoveInstanceFilter)} is null");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Failed to load the view template.
        /// </summary>
        public static string FailedToLoadViewTemplate {
            get {
                return ResourceManager.GetString("FailedToLoadViewTemplate", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(FailedToLoadViewTemplate)} is null");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Failed to load the view template editor: {0}.
        /// </summary>
        public static string FailedToLoadDwgViewTemplateEditor(string errors) {
            return string.Format(resourceCulture, ResourceManager.GetString("FailedToLoadDwgViewTemplateEditor", resourceCulture) ?? throw new NullReferenceException("Resource string FailedToLoadDwgViewTemplateEditor is null"), errors);
        }

        /// <summary>
        ///   Looks up a localized string similar to View template.
        /// </summary>
        public static string EditViewTemplateTitle {
            get {
                return ResourceManager.GetString("EditViewTemplateTitle", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(EditViewTemplateTitle)} is null");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save the changes to the view template?.
        /// </summary>
        public static string SaveViewTemplateChangesQuestion {
            get {
                return ResourceManager.GetString("SaveViewTemplateChangesQuestion", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(SaveViewTemplateChangesQuestion)} is null");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The view template has errors..
        /// </summary>
        public static string ViewTemplateHasErrors {
            get {
                return ResourceManager.GetString("ViewTemplateHasErrors", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(ViewTemplateHasErrors)} is null");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add a point-based layout.
        /// </summary>
        public static string PointBasedLayout {
            get {
                return ResourceManager.GetString("PointBasedLayout", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(PointBasedLayout)} is null");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add a linear layout.
        /// </summary>
        public static string LinearLayout {
            get {
                return ResourceManager.GetString("LinearLayout", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(LinearLayout)} is null");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add an instance filter.
        /// </summary>
        public static string AddInstanceFilter {
            get {
                return ResourceManager.GetString("AddInstanceFilter", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(AddInstanceFilter)} is null");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add a family filter.
        /// </summary>
        public static string AddFamilyFilter {
            get {
                return ResourceManager.GetString("AddFamilyFilter", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(AddFamilyFilter)} is null");
            }
        }
    }
}
