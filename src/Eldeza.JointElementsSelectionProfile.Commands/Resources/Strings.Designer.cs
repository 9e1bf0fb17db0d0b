#nullable enable
namespace Eldeza.JointElementsSelectionProfile.Commands.Resources {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.JointElementsSelectionProfile.Commands.Resources.Strings", typeof(Strings).Assembly);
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
        ///   Looks up a localized string similar to Get the products a joint elements selection profile allows.
        /// </summary>
        internal static string GetJointElementsSelectionProfileMatchingProductsCommand => ResourceManager.GetString("GetJointElementsSelectionProfileMatchingProductsCommand", resourceCulture) ?? throw new NullReferenceException("Resource string GetJointElementsSelectionProfileMatchingProductsCommand is null");

        /// <summary>
        ///   Looks up a localized string similar to Get the joint elements selection profiles.
        /// </summary>
        internal static string GetJointElementsSelectionProfilesCommand => ResourceManager.GetString("GetJointElementsSelectionProfilesCommand", resourceCulture) ?? throw new NullReferenceException("Resource string GetJointElementsSelectionProfilesCommand is null");

        /// <summary>
        ///   Looks up a localized string similar to Get the joint elements selection profile to edit.
        /// </summary>
        internal static string GetJointElementsSelectionProfileEditingDataCommand => ResourceManager.GetString("GetJointElementsSelectionProfileEditingDataCommand", resourceCulture) ?? throw new NullReferenceException("Resource string GetJointElementsSelectionProfileEditingDataCommand is null");

        /// <summary>
        ///   Looks up a localized string similar to Update the joint elements selection profile.
        /// </summary>
        internal static string UpdateJointElementsSelectionProfileCommand => ResourceManager.GetString("UpdateJointElementsSelectionProfileCommand", resourceCulture) ?? throw new NullReferenceException("Resource string UpdateJointElementsSelectionProfileCommand is null");
    }
}
