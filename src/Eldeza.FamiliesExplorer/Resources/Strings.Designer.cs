namespace Eldeza.FamiliesExplorer.Resources {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.FamiliesExplorer.Resources.Strings", typeof(Strings).Assembly);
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
        
        public static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string Ok is null");
            }
        }
        
        public static string SystemFamilies {
            get {
                return ResourceManager.GetString("SystemFamilies", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string SystemFamilies is null");
            }
        }
        
        public static string ProgramFamilies {
            get {
                return ResourceManager.GetString("ProgramFamilies", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string ProgramFamilies is null");
            }
        }
        
        public static string AppliedInTheProject {
            get {
                return ResourceManager.GetString("AppliedInTheProject", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string AppliedInTheProject is null");
            }
        }
        
        public static string NotAppliedInTheProject {
            get {
                return ResourceManager.GetString("NotAppliedInTheProject", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string NotAppliedInTheProject is null");
            }
        }
        
        public static string CreatedByUserFamilies {
            get {
                return ResourceManager.GetString("CreatedByUserFamilies", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string CreatedByUserFamilies is null");
            }
        }
        
        public static string IFCFamilies {
            get {
                return ResourceManager.GetString("IFCFamilies", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string IFCFamilies is null");
            }
        }
        
        public static string ParametricGraphicFamilies {
            get {
                return ResourceManager.GetString("ParametricGraphicFamilies", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string ParametricGraphicFamilies is null");
            }
        }
        
        public static string SelectFamily {
            get {
                return ResourceManager.GetString("SelectFamily", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string SelectFamily is null");
            }
        }
        
        public static string UserFamilies {
            get {
                return ResourceManager.GetString("UserFamilies", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string UserFamilies is null");
            }
        }
        
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string Close is null");
            }
        }
        
        public static string LinkedObjectProperties {
            get {
                return ResourceManager.GetString("LinkedObjectProperties", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string LinkedObjectProperties is null");
            }
        }
        
        public static string PropertyLocation {
            get {
                return ResourceManager.GetString("PropertyLocation", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string PropertyLocation is null");
            }
        }
        
        public static string PropertyLocationLevel {
            get {
                return ResourceManager.GetString("PropertyLocationLevel", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string PropertyLocationLevel is null");
            }
        }
        
        public static string SetAsLinkedObjectProperty {
            get {
                return ResourceManager.GetString("SetAsLinkedObjectProperty", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string SetAsLinkedObjectProperty is null");
            }
        }
        
        public static string AllOptions {
            get {
                return ResourceManager.GetString("AllOptions", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string AllOptions is null");
            }
        }
        
        public static string GuaranteedOptions {
            get {
                return ResourceManager.GetString("GuaranteedOptions", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string GuaranteedOptions is null");
            }
        }
    }
}
