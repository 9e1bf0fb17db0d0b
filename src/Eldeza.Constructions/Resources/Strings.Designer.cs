// The strongly typed resource class of Eldeza.Constructions's texts (Eldeza.Constructions.Resources.Strings), which its construction
// mappings read and no file of the first commit holds; the texts are written from the keys' names.
namespace Eldeza.Constructions.Resources
{
    /// <summary>
    /// A strongly typed resource class of the constructions' texts.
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
                    resourceMan = new global::System.Resources.ResourceManager("Eldeza.Constructions.Resources.Strings", typeof(Strings).Assembly);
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
        /// Looks up a localized string similar to The host product has no construction tree.
        /// </summary>
        internal static string HostProductHasNoConstructionTree {
            get {
                return ResourceManager.GetString("HostProductHasNoConstructionTree", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The inserted product has no placement model.
        /// </summary>
        internal static string InsertedProductHasNoPlacementModel {
            get {
                return ResourceManager.GetString("InsertedProductHasNoPlacementModel", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The instance to map does not belong to the host product.
        /// </summary>
        internal static string InstanceToMapDoesNotBelongToHostProduct {
            get {
                return ResourceManager.GetString("InstanceToMapDoesNotBelongToHostProduct", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The mapped product is not a component with a construction tree.
        /// </summary>
        internal static string MappedProductIsNotComponentWithConstructionTree {
            get {
                return ResourceManager.GetString("MappedProductIsNotComponentWithConstructionTree", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Mapping is allowed only on a top instance.
        /// </summary>
        internal static string MappingAllowedOnlyOnTopInstance {
            get {
                return ResourceManager.GetString("MappingAllowedOnlyOnTopInstance", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The mapping target is not in the host product's construction tree.
        /// </summary>
        internal static string MappingTargetIsNotInHostTree {
            get {
                return ResourceManager.GetString("MappingTargetIsNotInHostTree", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The mapping target is an instance of another construction product.
        /// </summary>
        internal static string MappingTargetProductMismatch {
            get {
                return ResourceManager.GetString("MappingTargetProductMismatch", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to A root construction cannot be added to a construction.
        /// </summary>
        internal static string RootConstructionCannotBeAddedToConstruction {
            get {
                return ResourceManager.GetString("RootConstructionCannotBeAddedToConstruction", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Constructions can be added only to model products.
        /// </summary>
        internal static string ConstructionsAllowedOnlyInModelProducts {
            get {
                return ResourceManager.GetString("ConstructionsAllowedOnlyInModelProducts", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to A root construction cannot be added to a product that already has a construction tree.
        /// </summary>
        internal static string RootConstructionCannotBeAddedToProductWithTree {
            get {
                return ResourceManager.GetString("RootConstructionCannotBeAddedToProductWithTree", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The inserted product is not a construction.
        /// </summary>
        internal static string InsertedProductIsNotConstruction {
            get {
                return ResourceManager.GetString("InsertedProductIsNotConstruction", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The host product is not a construction.
        /// </summary>
        internal static string HostProductIsNotConstruction {
            get {
                return ResourceManager.GetString("HostProductIsNotConstruction", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Cyclic dependence detected: the product cannot be inserted into itself.
        /// </summary>
        internal static string CyclicDependenceDetected {
            get {
                return ResourceManager.GetString("CyclicDependenceDetected", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The construction to bind to is not given.
        /// </summary>
        internal static string BindingTargetIsEmpty {
            get {
                return ResourceManager.GetString("BindingTargetIsEmpty", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The construction to bind to is not in the host product's construction tree.
        /// </summary>
        internal static string BindingTargetIsNotInHostTree {
            get {
                return ResourceManager.GetString("BindingTargetIsNotInHostTree", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The object belongs to another product.
        /// </summary>
        internal static string ObjectBelongsToAnotherProduct {
            get {
                return ResourceManager.GetString("ObjectBelongsToAnotherProduct", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The binding is locked in an inner component.
        /// </summary>
        internal static string BindingLockedInInnerComponent {
            get {
                return ResourceManager.GetString("BindingLockedInInnerComponent", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The binding can be changed only where it is written.
        /// </summary>
        internal static string BindingChangeAllowedOnlyWhereWritten {
            get {
                return ResourceManager.GetString("BindingChangeAllowedOnlyWhereWritten", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The object has no binding.
        /// </summary>
        internal static string ObjectHasNoBinding {
            get {
                return ResourceManager.GetString("ObjectHasNoBinding", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to A construction cannot be bound to a construction.
        /// </summary>
        internal static string BindingNotAllowedOnConstruction {
            get {
                return ResourceManager.GetString("BindingNotAllowedOnConstruction", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to An object with a construction tree cannot be bound to a construction.
        /// </summary>
        internal static string BindingNotAllowedOnInstanceWithTree {
            get {
                return ResourceManager.GetString("BindingNotAllowedOnInstanceWithTree", resourceCulture);
            }
        }

        /// <summary>
        /// Formats a localized string similar to The owner {0} is bound to the construction {1}.
        /// </summary>
        internal static string OwnerIsBound(string ownerName, string constructionName) {
            return string.Format(resourceCulture, ResourceManager.GetString("OwnerIsBound", resourceCulture)!, ownerName, constructionName);
        }

        /// <summary>
        /// Formats a localized string similar to The owner {0} is bound to a removed construction.
        /// </summary>
        internal static string OwnerIsBoundToRemovedConstruction(string ownerName) {
            return string.Format(resourceCulture, ResourceManager.GetString("OwnerIsBoundToRemovedConstruction", resourceCulture)!, ownerName);
        }
    }
}
