#nullable enable
namespace Eldeza.CadLevel.Commands.Resources {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.CadLevel.Commands.Resources.Strings", typeof(Strings).Assembly);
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
        ///   Looks up a localized string similar to Add level.
        /// </summary>
        internal static string AddLevel => ResourceManager.GetString("AddLevel", resourceCulture) ?? throw new NullReferenceException("Resource string AddLevel is null");

        /// <summary>
        ///   Looks up a localized string similar to No components containing a level option were found..
        /// </summary>
        internal static string NoComponentsFoundContainingLevelOption => ResourceManager.GetString("NoComponentsFoundContainingLevelOption", resourceCulture) ?? throw new NullReferenceException("Resource string NoComponentsFoundContainingLevelOption is null");

        /// <summary>
        ///   Looks up a localized string similar to Select the installation point.
        /// </summary>
        internal static string SelectInstallationPoin => ResourceManager.GetString("SelectInstallationPoin", resourceCulture) ?? throw new NullReferenceException("Resource string SelectInstallationPoin is null");
    }
}
