namespace Eldeza.ModelsRepository.Implementation.Resources {
    using System;


    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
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
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.ModelsRepository.Implementation.Resources.Strings", typeof(Strings).Assembly);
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
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Documentation sets do not support instancing..
        /// </summary>
        internal static string DocumentationSetsDoNotSupportInstancing {
            get {
                return ResourceManager.GetString("DocumentationSetsDoNotSupportInstancing", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Template components do not support instancing..
        /// </summary>
        internal static string TemplateComponentsDoNotSupportInstancing {
            get {
                return ResourceManager.GetString("TemplateComponentsDoNotSupportInstancing", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cyclic dependence detected: the product cannot be inserted into itself..
        /// </summary>
        internal static string CyclicDependenceDetected {
            get {
                return ResourceManager.GetString("CyclicDependenceDetected", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unknown option.
        /// </summary>
        internal static string UnknownOption {
            get {
                return ResourceManager.GetString("UnknownOption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The deprecated product &#x27;{0}&#x27; cannot be inserted. and puts <paramref name="productName"/> in it.
        /// </summary>
        internal static string CannotInsertDeprecatedProduct(object productName) {
            Guard.ThrowIf.Argument.IsNull(productName, nameof(productName));

            return string.Format(resourceCulture, ResourceManager.GetString("CannotInsertDeprecatedProduct", resourceCulture), productName);
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot set a constant value to the property &#x27;{0}&#x27; set by a function. and puts <paramref name="propertyName"/> in it.
        /// </summary>
        internal static string CannotSetAConstantValueToAPropertySetByAFunction(object propertyName) {
            Guard.ThrowIf.Argument.IsNull(propertyName, nameof(propertyName));

            return string.Format(resourceCulture, ResourceManager.GetString("CannotSetAConstantValueToAPropertySetByAFunction", resourceCulture), propertyName);
        }

        /// <summary>
        ///   Looks up a localized string similar to Cyclic dependence detected in the property &#x27;{0}&#x27;. and puts <paramref name="propertyName"/> in it.
        /// </summary>
        internal static string CyclicDependenceInPropertyDetected(object propertyName) {
            Guard.ThrowIf.Argument.IsNull(propertyName, nameof(propertyName));

            return string.Format(resourceCulture, ResourceManager.GetString("CyclicDependenceInPropertyDetected", resourceCulture), propertyName);
        }

        /// <summary>
        ///   Looks up a localized string similar to Dependencies of the property &#x27;{0}&#x27; are missing. and puts <paramref name="propertyName"/> in it.
        /// </summary>
        internal static string DependenciesAreMissing(object propertyName) {
            Guard.ThrowIf.Argument.IsNull(propertyName, nameof(propertyName));

            return string.Format(resourceCulture, ResourceManager.GetString("DependenciesAreMissing", resourceCulture), propertyName);
        }

        /// <summary>
        ///   Looks up a localized string similar to Error in the formula of the property &#x27;{0}&#x27;. and puts <paramref name="propertyName"/> in it.
        /// </summary>
        internal static string ErrorInFormula(object propertyName) {
            Guard.ThrowIf.Argument.IsNull(propertyName, nameof(propertyName));

            return string.Format(resourceCulture, ResourceManager.GetString("ErrorInFormula", resourceCulture), propertyName);
        }
    }
}
