#nullable enable
namespace Eldeza.Ventilation.Commands.Resources {
    using System;


    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Strings {
        private static global::System.Resources.ResourceManager? resourceMan;

        private static global::System.Globalization.CultureInfo? resourceCulture;

        internal Strings() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.Ventilation.Commands.Resources.Strings", typeof(Strings).Assembly);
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
        public static global::System.Globalization.CultureInfo? Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Create a linear volume.
        /// </summary>
        public static string CreateLinearVolumeCommand => ResourceManager.GetString("CreateLinearVolumeCommand", resourceCulture) ?? throw new NullReferenceException("Resource string CreateLinearVolumeCommand is null");

        /// <summary>
        ///   Looks up a localized string similar to Update linear volumes.
        /// </summary>
        public static string UpdateLinearVolumeCommand => ResourceManager.GetString("UpdateLinearVolumeCommand", resourceCulture) ?? throw new NullReferenceException("Resource string UpdateLinearVolumeCommand is null");

        /// <summary>
        ///   Looks up a localized string similar to Convert ventilation system enters.
        /// </summary>
        public static string ConvertVentilationSystemEntersCommand => ResourceManager.GetString("ConvertVentilationSystemEntersCommand", resourceCulture) ?? throw new NullReferenceException("Resource string ConvertVentilationSystemEntersCommand is null");

        /// <summary>
        ///   Looks up a localized string similar to Add duct properties.
        /// </summary>
        public static string AddPipePropertiesCommand => ResourceManager.GetString("AddPipePropertiesCommand", resourceCulture) ?? throw new NullReferenceException("Resource string AddPipePropertiesCommand is null");

        /// <summary>
        ///   Looks up a localized string similar to Create ventilation equipment.
        /// </summary>
        public static string CreateVentilationEquipmentCommand => ResourceManager.GetString("CreateVentilationEquipmentCommand", resourceCulture) ?? throw new NullReferenceException("Resource string CreateVentilationEquipmentCommand is null");

        /// <summary>
        ///   Looks up a localized string similar to Create a calculation volume.
        /// </summary>
        public static string CreateCalculationVolume => ResourceManager.GetString("CreateCalculationVolume", resourceCulture) ?? throw new NullReferenceException("Resource string CreateCalculationVolume is null");
    }
}
