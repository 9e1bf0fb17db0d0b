#nullable enable
namespace Eldeza.Editor.Basic.Events.Levels.Resources {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.Editor.Basic.Events.Levels.Resources.Strings", typeof(Strings).Assembly);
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
        ///   Looks up a localized string similar to Add a level.
        /// </summary>
        internal static string AddLevelCommand => ResourceManager.GetString("AddLevelCommand", resourceCulture) ?? throw new NullReferenceException("Resource string AddLevelCommand is null");

        /// <summary>
        ///   Looks up a localized string similar to Get the current level.
        /// </summary>
        internal static string GetCurrentLevelCommand => ResourceManager.GetString("GetCurrentLevelCommand", resourceCulture) ?? throw new NullReferenceException("Resource string GetCurrentLevelCommand is null");

        /// <summary>
        ///   Looks up a localized string similar to Get the level's position.
        /// </summary>
        internal static string GetLevelPositionCommand => ResourceManager.GetString("GetLevelPositionCommand", resourceCulture) ?? throw new NullReferenceException("Resource string GetLevelPositionCommand is null");
    }
}
