namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Resources {
    using System;

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public partial class Strings {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        ///   Creates the resource class; its members are static.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Resources.Strings", typeof(Strings).Assembly);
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
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New instance filter.
        /// </summary>
        public static string NewInstanceFilter {
            get {
                return ResourceManager.GetString("NewInstanceFilter", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(NewInstanceFilter)} is null");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Point-based layout.
        /// </summary>
        public static string PointBased {
            get {
                return ResourceManager.GetString("PointBased", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(PointBased)} is null");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Linear layout.
        /// </summary>
        public static string Linear {
            get {
                return ResourceManager.GetString("Linear", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(Linear)} is null");
            }
        }
    }
}
