// The strongly typed resource class of Eldeza.FamilyExclusivityViolationNotification's texts (Eldeza.FamilyExclusivityViolationNotification.Resources.Strings),
// which its notifier reads and no file of the first commit holds; the text is written from the notifier's comments.
namespace Eldeza.FamilyExclusivityViolationNotification.Resources
{
    /// <summary>
    /// A strongly typed resource class of the family exclusivity violation notifier's texts.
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
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Eldeza.FamilyExclusivityViolationNotification.Resources.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Formats a localized string similar to Family {0} occurs more than once in {1}: the family exclusivity constraint is violated.
        /// </summary>
        internal static string FamilyExclusivityViolated(string familyName, string componentName) {
            return string.Format(resourceCulture, ResourceManager.GetString("FamilyExclusivityViolated", resourceCulture)!, familyName, componentName);
        }
    }
}
