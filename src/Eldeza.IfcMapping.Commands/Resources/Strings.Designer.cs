#nullable enable
namespace Eldeza.IfcMapping.Commands.Resources {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.IfcMapping.Commands.Resources.Strings", typeof(Strings).Assembly);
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
        ///   Looks up a localized string similar to Cannot access the IFC mapping profile.
        /// </summary>
        internal static string CannotAccessIfcMappingProfile => ResourceManager.GetString("CannotAccessIfcMappingProfile", resourceCulture) ?? throw new NullReferenceException("Resource string CannotAccessIfcMappingProfile is null");

        /// <summary>
        ///   Looks up a localized string similar to Get the IFC mapping profile with the family facades.
        /// </summary>
        internal static string GetIfcMappingProfileWithFamilyFacadeDatasCommand => ResourceManager.GetString("GetIfcMappingProfileWithFamilyFacadeDatasCommand", resourceCulture) ?? throw new NullReferenceException("Resource string GetIfcMappingProfileWithFamilyFacadeDatasCommand is null");

        /// <summary>
        ///   Looks up a localized string similar to Update the IFC mapping profile.
        /// </summary>
        internal static string UpdateIfcMappingProfileCommand => ResourceManager.GetString("UpdateIfcMappingProfileCommand", resourceCulture) ?? throw new NullReferenceException("Resource string UpdateIfcMappingProfileCommand is null");
    }
}
