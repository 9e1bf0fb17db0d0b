namespace Eldeza.AutomaticTraceRouting.DataBuilding.Resources {
    using System;
    
    
    /// <summary>
    ///   A strongly typed resource class for looking up the route drawing data build errors.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Strings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Eldeza.AutomaticTraceRouting.DataBuilding.Resources.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The component of a route element cannot be accessed..
        /// </summary>
        internal static string CannotAccessComponent {
            get {
                return ResourceManager.GetString("CannotAccessComponent", resourceCulture) ?? throw new NullReferenceException(
                    @"Resource string CannotAccessComponent is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The trace parameters cannot be read from the component "{0}"..
        /// </summary>
        internal static string CannotGetTraceParametersFromComponent(object componentName) {
            string raw = ResourceManager.GetString("CannotGetTraceParametersFromComponent", resourceCulture) ?? throw new NullReferenceException(
                    @"Resource string CannotGetTraceParametersFromComponent is null");
            return string.Format(resourceCulture, raw, componentName);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The route holds an element that is neither a straight element nor a joint element..
        /// </summary>
        internal static string InvalidTraceElement {
            get {
                return ResourceManager.GetString("InvalidTraceElement", resourceCulture) ?? throw new NullReferenceException(
                    @"Resource string InvalidTraceElement is null");
            }
        }
    }
}
