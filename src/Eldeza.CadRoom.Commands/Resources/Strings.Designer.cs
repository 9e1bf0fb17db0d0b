#nullable enable
namespace Eldeza.CadRoom.Commands.Resources {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.CadRoom.Commands.Resources.Strings", typeof(Strings).Assembly);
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
        ///   Looks up a localized string similar to Add a room.
        /// </summary>
        internal static string AddRoom => ResourceManager.GetString("AddRoom", resourceCulture) ?? throw new NullReferenceException("Resource string AddRoom is null");

        /// <summary>
        ///   Looks up a localized string similar to Add a point to a room.
        /// </summary>
        internal static string AddPointToRoom => ResourceManager.GetString("AddPointToRoom", resourceCulture) ?? throw new NullReferenceException("Resource string AddPointToRoom is null");

        /// <summary>
        ///   Looks up a localized string similar to Remove a point from a room.
        /// </summary>
        internal static string RemovePointFromRoom => ResourceManager.GetString("RemovePointFromRoom", resourceCulture) ?? throw new NullReferenceException("Resource string RemovePointFromRoom is null");

        /// <summary>
        ///   Looks up a localized string similar to No components with the room option were found.
        /// </summary>
        internal static string NoComponentsFoundContainingRoomOption => ResourceManager.GetString("NoComponentsFoundContainingRoomOption", resourceCulture) ?? throw new NullReferenceException("Resource string NoComponentsFoundContainingRoomOption is null");

        /// <summary>
        ///   Looks up a localized string similar to Specify the start point.
        /// </summary>
        internal static string SelectStartPoint => ResourceManager.GetString("SelectStartPoint", resourceCulture) ?? throw new NullReferenceException("Resource string SelectStartPoint is null");

        /// <summary>
        ///   Looks up a localized string similar to Specify the next room point.
        /// </summary>
        internal static string SpecifyNextRoomPoint => ResourceManager.GetString("SpecifyNextRoomPoint", resourceCulture) ?? throw new NullReferenceException("Resource string SpecifyNextRoomPoint is null");

        /// <summary>
        ///   Looks up a localized string similar to At least three points are required.
        /// </summary>
        internal static string AtLeastThreePointsRequired => ResourceManager.GetString("AtLeastThreePointsRequired", resourceCulture) ?? throw new NullReferenceException("Resource string AtLeastThreePointsRequired is null");

        /// <summary>
        ///   Looks up a localized string similar to Remove last.
        /// </summary>
        internal static string RemoveLast => ResourceManager.GetString("RemoveLast", resourceCulture) ?? throw new NullReferenceException("Resource string RemoveLast is null");

        /// <summary>
        ///   Looks up a localized string similar to R.
        /// </summary>
        internal static string RemoveLastKey => ResourceManager.GetString("RemoveLastKey", resourceCulture) ?? throw new NullReferenceException("Resource string RemoveLastKey is null");

        /// <summary>
        ///   Looks up a localized string similar to Select a room to add a point to.
        /// </summary>
        internal static string SelectRoomToAddPoint => ResourceManager.GetString("SelectRoomToAddPoint", resourceCulture) ?? throw new NullReferenceException("Resource string SelectRoomToAddPoint is null");

        /// <summary>
        ///   Looks up a localized string similar to Select a room to remove a point from.
        /// </summary>
        internal static string SelectRoomToRemovePoint => ResourceManager.GetString("SelectRoomToRemovePoint", resourceCulture) ?? throw new NullReferenceException("Resource string SelectRoomToRemovePoint is null");

        /// <summary>
        ///   Looks up a localized string similar to A room must be selected.
        /// </summary>
        internal static string RoomMustBeSelected => ResourceManager.GetString("RoomMustBeSelected", resourceCulture) ?? throw new NullReferenceException("Resource string RoomMustBeSelected is null");

        /// <summary>
        ///   Looks up a localized string similar to Specify the new point.
        /// </summary>
        internal static string SelectNewPosition => ResourceManager.GetString("SelectNewPosition", resourceCulture) ?? throw new NullReferenceException("Resource string SelectNewPosition is null");

        /// <summary>
        ///   Looks up a localized string similar to Specify the point to remove.
        /// </summary>
        internal static string SelectPoint => ResourceManager.GetString("SelectPoint", resourceCulture) ?? throw new NullReferenceException("Resource string SelectPoint is null");
    }
}
