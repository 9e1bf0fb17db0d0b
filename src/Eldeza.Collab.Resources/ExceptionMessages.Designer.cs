namespace Eldeza.Collab.Resources {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up exception messages.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class ExceptionMessages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Eldeza.Collab.Resources.ExceptionMessages", typeof(ExceptionMessages).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to "No operations conflict detector found for operations types {0} and {1}".
        /// </summary>
        internal static string NoOperationsConflictDetectorFoundForOperationsTypes {
            get {
                return ResourceManager.GetString("NoOperationsConflictDetectorFoundForOperationsTypes");
            }
        }
    }
}
