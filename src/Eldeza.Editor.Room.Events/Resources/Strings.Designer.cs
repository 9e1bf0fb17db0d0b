#nullable enable
namespace Eldeza.Editor.Room.Events.Resources {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.Editor.Room.Events.Resources.Strings", typeof(Strings).Assembly);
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
        ///   Looks up a localized string similar to Add a room.
        /// </summary>
        public static string AddNewRoomCommand => ResourceManager.GetString("AddNewRoomCommand", resourceCulture) ?? throw new NullReferenceException("Resource string AddNewRoomCommand is null");

        /// <summary>
        ///   Looks up a localized string similar to Add a point to a room.
        /// </summary>
        public static string AddPointToRoomCommand => ResourceManager.GetString("AddPointToRoomCommand", resourceCulture) ?? throw new NullReferenceException("Resource string AddPointToRoomCommand is null");

        /// <summary>
        ///   Looks up a localized string similar to Remove a point from a room.
        /// </summary>
        public static string RemovePointFromRoomCommand => ResourceManager.GetString("RemovePointFromRoomCommand", resourceCulture) ?? throw new NullReferenceException("Resource string RemovePointFromRoomCommand is null");
    }
}
