namespace Eldeza.TableView.DataVisualisation.Resources {
    using System;


    /// <summary>
    ///   The table view's texts (its status messages and the report error's caption).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {

        private static global::System.Resources.ResourceManager? resourceMan;

        private static global::System.Globalization.CultureInfo? resourceCulture;

        internal Strings() {
        }

        /// <summary>
        ///   The resource manager of the embedded strings.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Eldeza.TableView.DataVisualisation.Resources.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   The culture the strings are read in.
        /// </summary>
        internal static global::System.Globalization.CultureInfo? Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   The table view's status while its table is being built.
        /// </summary>
        public static string Loading {
            get {
                return ResourceManager.GetString("Loading", resourceCulture)!;
            }
        }

        /// <summary>
        ///   The table view's status when its profile is missing.
        /// </summary>
        public static string ProfileNotFoundStatusMessage {
            get {
                return ResourceManager.GetString("ProfileNotFoundStatusMessage", resourceCulture)!;
            }
        }

        /// <summary>
        ///   The table view's status when the view is missing.
        /// </summary>
        public static string ViewNotFoundStatusMessage {
            get {
                return ResourceManager.GetString("ViewNotFoundStatusMessage", resourceCulture)!;
            }
        }

        /// <summary>
        ///   The caption of a report error's message box.
        /// </summary>
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture)!;
            }
        }
    }
}
