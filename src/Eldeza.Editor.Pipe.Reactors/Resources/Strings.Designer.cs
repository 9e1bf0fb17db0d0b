namespace Eldeza.Editor.Pipe.Reactors.Resources {
    using System;


    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Eldeza.Editor.Pipe.Reactors.Resources.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Can not access the trace's product or view.
        /// </summary>
        internal static string CanNotAccessTheTraceProduct {
            get {
                return ResourceManager.GetString("CanNotAccessTheTraceProduct", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Can not apply the trace's system and construction.
        /// </summary>
        internal static string CanNotApplyTheTraceSystemAndConstruction {
            get {
                return ResourceManager.GetString("CanNotApplyTheTraceSystemAndConstruction", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Can not place the trace segment.
        /// </summary>
        internal static string CanNotPlaceTheTraceSegment {
            get {
                return ResourceManager.GetString("CanNotPlaceTheTraceSegment", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Can not close the trace: the closing segment is too short.
        /// </summary>
        internal static string CanNotCloseTooShortTraceSegment {
            get {
                return ResourceManager.GetString("CanNotCloseTooShortTraceSegment", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Can not close the trace segment.
        /// </summary>
        internal static string CanNotCloseTheTraceSegment {
            get {
                return ResourceManager.GetString("CanNotCloseTheTraceSegment", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Can not insert the trace route.
        /// </summary>
        internal static string CanNotInsertTheTraceRoute {
            get {
                return ResourceManager.GetString("CanNotInsertTheTraceRoute", resourceCulture);
            }
        }
    }
}
