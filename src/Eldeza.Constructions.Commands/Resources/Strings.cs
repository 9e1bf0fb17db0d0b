/*
 * Exposes localized strings from the embedded resource set
 * Eldeza.Constructions.Commands.Resources.Strings through static properties. The first read of
 * ResourceManager creates a shared manager, and every string property looks up its key through
 * that manager using the Culture value. Setting Culture changes the results of all later lookups
 * for the whole process. Each string property either returns a non-null value or throws
 * NullReferenceException naming the key, so callers never receive null. The command classes use
 * these strings as their Name values.
 */
namespace Eldeza.Constructions.Commands.Resources
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public partial class Strings {
        
        /// <summary>
        /// Created lazily on the first ResourceManager read and kept for the rest of the process.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// While this is null, ResourceManager.GetString resolves strings with the current thread's
        /// UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                // This check has no lock. Concurrent first reads may each build a manager, but
                // both load the same base name from the same assembly, so either one gives the
                // same results.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded resource name. If it does not, the
                    // lookups fail because no resources are found for the culture or its
                    // fallbacks.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.Constructions.Commands.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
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
        /// Each property follows the same pattern. GetString searches the set culture, then its
        /// parents, then the neutral resources. If the key exists in none of them, the ?? operator
        /// raises an exception that names the key, where the call would otherwise return null.
        /// </summary>
        public static string CreateConstructionCommand {
            get {
                return ResourceManager.GetString("CreateConstructionCommand", resourceCulture)
                    ?? throw new global::System.NullReferenceException("Resource string CreateConstructionCommand is null");
            }
        }
        
        public static string InsertConstructionAsStructureChildCommand {
            get {
                return ResourceManager.GetString("InsertConstructionAsStructureChildCommand", resourceCulture)
                    ?? throw new global::System.NullReferenceException("Resource string InsertConstructionAsStructureChildCommand is null");
            }
        }
        
        public static string InsertRootConstructionCommand {
            get {
                return ResourceManager.GetString("InsertRootConstructionCommand", resourceCulture)
                    ?? throw new global::System.NullReferenceException("Resource string InsertRootConstructionCommand is null");
            }
        }
        
        public static string BindObjectsToConstructionCommand {
            get {
                return ResourceManager.GetString("BindObjectsToConstructionCommand", resourceCulture)
                    ?? throw new global::System.NullReferenceException("Resource string BindObjectsToConstructionCommand is null");
            }
        }
        
        /// <summary>
        /// This is the Name of UnbindObjectsFromConstructionCommand.
        /// </summary>
        public static string UnbindObjectsFromConstructionCommand {
            get {
                return ResourceManager.GetString("UnbindObjectsFromConstructionCommand", resourceCulture)
                    ?? throw new global::System.NullReferenceException("Resource string UnbindObjectsFromConstructionCommand is null");
            }
        }
        
        public static string MapToHostConstructionCommand {
            get {
                return ResourceManager.GetString("MapToHostConstructionCommand", resourceCulture)
                    ?? throw new global::System.NullReferenceException("Resource string MapToHostConstructionCommand is null");
            }
        }
        
        /// <summary>
        /// This is the Name of SelectConstructionMappingCandidatesCommand.
        /// </summary>
        public static string SelectConstructionMappingCandidatesCommand {
            get {
                return ResourceManager.GetString("SelectConstructionMappingCandidatesCommand", resourceCulture)
                    ?? throw new global::System.NullReferenceException("Resource string SelectConstructionMappingCandidatesCommand is null");
            }
        }
        
        public static string AnalyzeConstructionCloneSourcesCommand {
            get {
                return ResourceManager.GetString("AnalyzeConstructionCloneSourcesCommand", resourceCulture)
                    ?? throw new global::System.NullReferenceException("Resource string AnalyzeConstructionCloneSourcesCommand is null");
            }
        }
        
        public static string AnalyzeConstructionMappingCommand {
            get {
                return ResourceManager.GetString("AnalyzeConstructionMappingCommand", resourceCulture)
                    ?? throw new global::System.NullReferenceException("Resource string AnalyzeConstructionMappingCommand is null");
            }
        }
        
        /// <summary>
        /// This is the Name of SelectConstructionTreeAndObjectStatesCommand.
        /// </summary>
        public static string SelectConstructionTreeAndObjectStatesCommand {
            get {
                return ResourceManager.GetString("SelectConstructionTreeAndObjectStatesCommand", resourceCulture)
                    ?? throw new global::System.NullReferenceException("Resource string SelectConstructionTreeAndObjectStatesCommand is null");
            }
        }
        
        public static string GetConstructionPositionCommand {
            get {
                return ResourceManager.GetString("GetConstructionPositionCommand", resourceCulture)
                    ?? throw new global::System.NullReferenceException("Resource string GetConstructionPositionCommand is null");
            }
        }
        
        /// <summary>
        /// This is the Name of SelectViewCurrentConstructionCandidatesCommand.
        /// </summary>
        public static string SelectViewCurrentConstructionCandidatesCommand {
            get {
                return ResourceManager.GetString("SelectViewCurrentConstructionCandidatesCommand", resourceCulture)
                    ?? throw new global::System.NullReferenceException("Resource string SelectViewCurrentConstructionCandidatesCommand is null");
            }
        }
        
        /// <summary>
        /// This is the Name of AnalyzeOldBuildingsAndLevelsCommand.
        /// </summary>
        public static string AnalyzeOldBuildingsAndLevelsCommand {
            get {
                return ResourceManager.GetString("AnalyzeOldBuildingsAndLevelsCommand", resourceCulture)
                    ?? throw new global::System.NullReferenceException("Resource string AnalyzeOldBuildingsAndLevelsCommand is null");
            }
        }
        
        /// <summary>
        /// This is the Name of ConvertOldBuildingsAndLevelsCommand.
        /// </summary>
        public static string ConvertOldBuildingsAndLevelsCommand {
            get {
                return ResourceManager.GetString("ConvertOldBuildingsAndLevelsCommand", resourceCulture)
                    ?? throw new global::System.NullReferenceException("Resource string ConvertOldBuildingsAndLevelsCommand is null");
            }
        }
        
        public static string AnalyzeConstructionMappingsCommand {
            get {
                return ResourceManager.GetString("AnalyzeConstructionMappingsCommand", resourceCulture)
                    ?? throw new global::System.NullReferenceException("Resource string AnalyzeConstructionMappingsCommand is null");
            }
        }
        
        public static string FixConstructionMappingsCommand {
            get {
                return ResourceManager.GetString("FixConstructionMappingsCommand", resourceCulture)
                    ?? throw new global::System.NullReferenceException("Resource string FixConstructionMappingsCommand is null");
            }
        }
        
        public static string AnalyzeConstructionBindingsOutsideTreeCommand {
            get {
                return ResourceManager.GetString("AnalyzeConstructionBindingsOutsideTreeCommand", resourceCulture)
                    ?? throw new global::System.NullReferenceException("Resource string AnalyzeConstructionBindingsOutsideTreeCommand is null");
            }
        }
        
        public static string ChangeConstructionBindingsCommand {
            get {
                return ResourceManager.GetString("ChangeConstructionBindingsCommand", resourceCulture)
                    ?? throw new global::System.NullReferenceException("Resource string ChangeConstructionBindingsCommand is null");
            }
        }
        
        public static string AnalyzeNewRootConstructionCommand {
            get {
                return ResourceManager.GetString("AnalyzeNewRootConstructionCommand", resourceCulture)
                    ?? throw new global::System.NullReferenceException("Resource string AnalyzeNewRootConstructionCommand is null");
            }
        }
        
        public static string AnalyzeRootConstructionReplacementCommand {
            get {
                return ResourceManager.GetString("AnalyzeRootConstructionReplacementCommand", resourceCulture)
                    ?? throw new global::System.NullReferenceException("Resource string AnalyzeRootConstructionReplacementCommand is null");
            }
        }
        
        /// <summary>
        /// As in the other properties, a missing key for this name causes an exception rather than
        /// a null or empty string.
        /// </summary>
        public static string ReplaceRootConstructionCommand {
            get {
                return ResourceManager.GetString("ReplaceRootConstructionCommand", resourceCulture)
                    ?? throw new global::System.NullReferenceException("Resource string ReplaceRootConstructionCommand is null");
            }
        }
    }
}
