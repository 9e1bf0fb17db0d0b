#nullable enable
namespace Eldeza.CadBuilding.Commands.Resources {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.CadBuilding.Commands.Resources.Strings", typeof(Strings).Assembly);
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
        ///   Looks up a localized string similar to Add building.
        /// </summary>
        internal static string AddBuilding => ResourceManager.GetString("AddBuilding", resourceCulture) ?? throw new NullReferenceException("Resource string AddBuilding is null");

        /// <summary>
        ///   Looks up a localized string similar to No components containing a building option were found..
        /// </summary>
        internal static string NoComponentsFoundContainingBuildingOption => ResourceManager.GetString("NoComponentsFoundContainingBuildingOption", resourceCulture) ?? throw new NullReferenceException("Resource string NoComponentsFoundContainingBuildingOption is null");

        /// <summary>
        ///   Looks up a localized string similar to Select the insertion point.
        /// </summary>
        internal static string SelectInsertPoint => ResourceManager.GetString("SelectInsertPoint", resourceCulture) ?? throw new NullReferenceException("Resource string SelectInsertPoint is null");
    }
}
