// The strongly typed resource class of Eldeza.Constructions.Reactors's texts (Eldeza.Constructions.Reactors.Resources.Strings), which its
// construction display values read and no file of the first commit holds; the texts are written from the keys' names.
namespace Eldeza.Constructions.Reactors.Resources
{
    /// <summary>
    /// A strongly typed resource class of the construction reactors' texts.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Strings() {
        }
        
        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Eldeza.Constructions.Reactors.Resources.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all resource lookups using this class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Not bound.
        /// </summary>
        internal static string NotBound {
            get {
                return ResourceManager.GetString("NotBound", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Not mapped.
        /// </summary>
        internal static string NotMapped {
            get {
                return ResourceManager.GetString("NotMapped", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The construction is removed.
        /// </summary>
        internal static string ConstructionRemoved {
            get {
                return ResourceManager.GetString("ConstructionRemoved", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Written in this product.
        /// </summary>
        internal static string BindingWrittenInThisProduct {
            get {
                return ResourceManager.GetString("BindingWrittenInThisProduct", resourceCulture);
            }
        }

        /// <summary>
        /// Formats a localized string similar to Inherited from {0}.
        /// </summary>
        internal static string BindingByOwner(string ownerName) {
            return string.Format(resourceCulture, ResourceManager.GetString("BindingByOwner", resourceCulture)!, ownerName);
        }

        /// <summary>
        /// Formats a localized string similar to Overridden by {0}.
        /// </summary>
        internal static string BindingOverriddenByOwner(string ownerName) {
            return string.Format(resourceCulture, ResourceManager.GetString("BindingOverriddenByOwner", resourceCulture)!, ownerName);
        }

        /// <summary>
        /// Formats a localized string similar to Written in the inserted product {0}.
        /// </summary>
        internal static string BindingWrittenInInsertedProduct(string productName) {
            return string.Format(resourceCulture, ResourceManager.GetString("BindingWrittenInInsertedProduct", resourceCulture)!, productName);
        }

        /// <summary>
        /// Formats a localized string similar to Written in {0}, mapped to this product's constructions.
        /// </summary>
        internal static string BindingWrittenInMappedInstance(string instanceName) {
            return string.Format(resourceCulture, ResourceManager.GetString("BindingWrittenInMappedInstance", resourceCulture)!, instanceName);
        }

        /// <summary>
        /// Formats a localized string similar to Written in {0}, not mapped to this product's constructions.
        /// </summary>
        internal static string BindingWrittenInUnmappedInstance(string instanceName) {
            return string.Format(resourceCulture, ResourceManager.GetString("BindingWrittenInUnmappedInstance", resourceCulture)!, instanceName);
        }
    }
}
