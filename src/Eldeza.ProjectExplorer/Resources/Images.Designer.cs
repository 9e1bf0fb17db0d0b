namespace Eldeza.ProjectExplorer.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Images {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Images() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.ProjectExplorer.Resources.Images", typeof(Images).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static System.Drawing.Bitmap _2dView {
            get {
                object obj = ResourceManager.GetObject("_2dView", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap _3dView {
            get {
                object obj = ResourceManager.GetObject("_3dView", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap AddNewDocumentationRegisterTemplate {
            get {
                object obj = ResourceManager.GetObject("AddNewDocumentationRegisterTemplate", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap AddNewIfcMappingProfile {
            get {
                object obj = ResourceManager.GetObject("AddNewIfcMappingProfile", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap AddNewJointElementsSelectionProfile {
            get {
                object obj = ResourceManager.GetObject("AddNewJointElementsSelectionProfile", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap AddNewLeaderTemplateComponent {
            get {
                object obj = ResourceManager.GetObject("AddNewLeaderTemplateComponent", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap AddNewProduct {
            get {
                object obj = ResourceManager.GetObject("AddNewProduct", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap AddNewProductFromTemplate {
            get {
                object obj = ResourceManager.GetObject("AddNewProductFromTemplate", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap AddNewStampTemplate {
            get {
                object obj = ResourceManager.GetObject("AddNewStampTemplate", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap AddNewTableViewProfile {
            get {
                object obj = ResourceManager.GetObject("AddNewTableViewProfile", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap AddNewViewTemplate {
            get {
                object obj = ResourceManager.GetObject("AddNewViewTemplate", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap AttachedDocument {
            get {
                object obj = ResourceManager.GetObject("AttachedDocument", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap BuildingConstruction {
            get {
                object obj = ResourceManager.GetObject("BuildingConstruction", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ComponentConfigurator {
            get {
                object obj = ResourceManager.GetObject("ComponentConfigurator", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ComponentsFolder {
            get {
                object obj = ResourceManager.GetObject("ComponentsFolder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ComponentWithRootConstruction {
            get {
                object obj = ResourceManager.GetObject("ComponentWithRootConstruction", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ConstructionsFolder {
            get {
                object obj = ResourceManager.GetObject("ConstructionsFolder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap CopyComponent {
            get {
                object obj = ResourceManager.GetObject("CopyComponent", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap CustomConstruction {
            get {
                object obj = ResourceManager.GetObject("CustomConstruction", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Delete {
            get {
                object obj = ResourceManager.GetObject("Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap DocumentationProject {
            get {
                object obj = ResourceManager.GetObject("DocumentationProject", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap DocumentationSet {
            get {
                object obj = ResourceManager.GetObject("DocumentationSet", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap DocumentationSetsFolder {
            get {
                object obj = ResourceManager.GetObject("DocumentationSetsFolder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Edit16 {
            get {
                object obj = ResourceManager.GetObject("Edit16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Element {
            get {
                object obj = ResourceManager.GetObject("Element", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ExportProduct {
            get {
                object obj = ResourceManager.GetObject("ExportProduct", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap GenericDocumentationSheet {
            get {
                object obj = ResourceManager.GetObject("GenericDocumentationSheet", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap IfcAggregatingProduct {
            get {
                object obj = ResourceManager.GetObject("IfcAggregatingProduct", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Import16 {
            get {
                object obj = ResourceManager.GetObject("Import16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap LeaderTemplate {
            get {
                object obj = ResourceManager.GetObject("LeaderTemplate", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap LevelConstruction {
            get {
                object obj = ResourceManager.GetObject("LevelConstruction", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap MainSetDocument {
            get {
                object obj = ResourceManager.GetObject("MainSetDocument", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap MainSetSheet {
            get {
                object obj = ResourceManager.GetObject("MainSetSheet", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Open {
            get {
                object obj = ResourceManager.GetObject("Open", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Project {
            get {
                object obj = ResourceManager.GetObject("Project", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ReferenceDocument {
            get {
                object obj = ResourceManager.GetObject("ReferenceDocument", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap SetupCollaborationServer {
            get {
                object obj = ResourceManager.GetObject("SetupCollaborationServer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Specification {
            get {
                object obj = ResourceManager.GetObject("Specification", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap TableView {
            get {
                object obj = ResourceManager.GetObject("TableView", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap TemplatesFolder {
            get {
                object obj = ResourceManager.GetObject("TemplatesFolder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap TrashCan {
            get {
                object obj = ResourceManager.GetObject("TrashCan", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
