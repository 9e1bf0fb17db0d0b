#nullable enable
namespace Eldeza.TableView.Visualization.Resources {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.TableView.Visualization.Resources.Strings", typeof(Strings).Assembly);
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
        ///   Looks up a localized string similar to Counter not found.
        /// </summary>
        internal static string CounterNotFound => ResourceManager.GetString("CounterNotFound", resourceCulture) ?? throw new NullReferenceException("Resource string CounterNotFound is null");

        /// <summary>
        ///   Looks up a localized string similar to Parameter not found.
        /// </summary>
        internal static string ParameterNotFound => ResourceManager.GetString("ParameterNotFound", resourceCulture) ?? throw new NullReferenceException("Resource string ParameterNotFound is null");

        /// <summary>
        ///   Looks up a localized string similar to Sum.
        /// </summary>
        internal static string Sum => ResourceManager.GetString("Sum", resourceCulture) ?? throw new NullReferenceException("Resource string Sum is null");

        /// <summary>
        ///   Looks up a localized string similar to Sum not available.
        /// </summary>
        internal static string SumNotAvailable => ResourceManager.GetString("SumNotAvailable", resourceCulture) ?? throw new NullReferenceException("Resource string SumNotAvailable is null");

        /// <summary>
        ///   Looks up a localized string similar to The {property} contains an invalid special symbol: {symbol}
        /// </summary>
        internal static string InvalidSpecialSymbolInProperty(object property, object symbol) => string.Format(
            ResourceManager.GetString("InvalidSpecialSymbolInProperty", resourceCulture) ?? throw new NullReferenceException("Resource string InvalidSpecialSymbolInProperty is null"),
            property, symbol);

        /// <summary>
        ///   Looks up a localized string similar to The mask is invalid.
        /// </summary>
        internal static string MaskIsInvalid => ResourceManager.GetString("MaskIsInvalid", resourceCulture) ?? throw new NullReferenceException("Resource string MaskIsInvalid is null");

        /// <summary>
        ///   Looks up a localized string similar to The post-summation mask does not give a text for a sum of type {sumType}.
        /// </summary>
        internal static string PostSummationMaskIsInvalid(object sumType) => string.Format(
            ResourceManager.GetString("PostSummationMaskIsInvalid", resourceCulture) ?? throw new NullReferenceException("Resource string PostSummationMaskIsInvalid is null"),
            sumType);

        /// <summary>
        ///   Looks up a localized string similar to Add column.
        /// </summary>
        internal static string AddColumn => ResourceManager.GetString("AddColumn", resourceCulture) ?? throw new NullReferenceException("Resource string AddColumn is null");

        /// <summary>
        ///   Looks up a localized string similar to Add option.
        /// </summary>
        internal static string AddOption => ResourceManager.GetString("AddOption", resourceCulture) ?? throw new NullReferenceException("Resource string AddOption is null");

        /// <summary>
        ///   Looks up a localized string similar to Add filter.
        /// </summary>
        internal static string AddFilter => ResourceManager.GetString("AddFilter", resourceCulture) ?? throw new NullReferenceException("Resource string AddFilter is null");

        /// <summary>
        ///   Looks up a localized string similar to Add group.
        /// </summary>
        internal static string AddGroup => ResourceManager.GetString("AddGroup", resourceCulture) ?? throw new NullReferenceException("Resource string AddGroup is null");

        /// <summary>
        ///   Looks up a localized string similar to Add subgroup.
        /// </summary>
        internal static string AddSubgroup => ResourceManager.GetString("AddSubgroup", resourceCulture) ?? throw new NullReferenceException("Resource string AddSubgroup is null");

        /// <summary>
        ///   Looks up a localized string similar to Copy column data.
        /// </summary>
        internal static string CopyColumnData => ResourceManager.GetString("CopyColumnData", resourceCulture) ?? throw new NullReferenceException("Resource string CopyColumnData is null");

        /// <summary>
        ///   Looks up a localized string similar to Copy group.
        /// </summary>
        internal static string CopyGroup => ResourceManager.GetString("CopyGroup", resourceCulture) ?? throw new NullReferenceException("Resource string CopyGroup is null");

        /// <summary>
        ///   Looks up a localized string similar to Paste column data.
        /// </summary>
        internal static string PasteColumnData => ResourceManager.GetString("PasteColumnData", resourceCulture) ?? throw new NullReferenceException("Resource string PasteColumnData is null");

        /// <summary>
        ///   Looks up a localized string similar to Paste group.
        /// </summary>
        internal static string PasteGroup => ResourceManager.GetString("PasteGroup", resourceCulture) ?? throw new NullReferenceException("Resource string PasteGroup is null");

        /// <summary>
        ///   Looks up a localized string similar to Remove column.
        /// </summary>
        internal static string RemoveColumn => ResourceManager.GetString("RemoveColumn", resourceCulture) ?? throw new NullReferenceException("Resource string RemoveColumn is null");

        /// <summary>
        ///   Looks up a localized string similar to Remove option.
        /// </summary>
        internal static string RemoveOption => ResourceManager.GetString("RemoveOption", resourceCulture) ?? throw new NullReferenceException("Resource string RemoveOption is null");

        /// <summary>
        ///   Looks up a localized string similar to Remove filter.
        /// </summary>
        internal static string RemoveFilter => ResourceManager.GetString("RemoveFilter", resourceCulture) ?? throw new NullReferenceException("Resource string RemoveFilter is null");

        /// <summary>
        ///   Looks up a localized string similar to Remove group.
        /// </summary>
        internal static string RemoveGroup => ResourceManager.GetString("RemoveGroup", resourceCulture) ?? throw new NullReferenceException("Resource string RemoveGroup is null");
    }
}
