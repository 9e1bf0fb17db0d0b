namespace Eldeza.Project.Resources {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.Project.Resources.Strings", typeof(Strings).Assembly);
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
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Файлы из сетевого хранилища недоступны.
        /// </summary>
        public static string FileFromNetworkStorageIsNotAvailable {
            get {
                string ret = ResourceManager.GetString("FileFromNetworkStorageIsNotAvailable", resourceCulture);
                if (ret == null)
                    throw new System.NullReferenceException($"Resource string FileFromNetworkStorageIsNotAvailable is null");
                return ret;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Не удалось закрыть текущий проект.
        /// </summary>
        public static string CannotCloseCurrentProject {
            get {
                string ret = ResourceManager.GetString("CannotCloseCurrentProject", resourceCulture);
                if (ret == null)
                    throw new System.NullReferenceException($"Resource string CannotCloseCurrentProject is null");
                return ret;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Проект ещё не открыт.
        /// </summary>
        public static string ProjectNotOpenedYet {
            get {
                string ret = ResourceManager.GetString("ProjectNotOpenedYet", resourceCulture);
                if (ret == null)
                    throw new System.NullReferenceException($"Resource string ProjectNotOpenedYet is null");
                return ret;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Не удалось отменить команду, работающую с проектом.
        /// </summary>
        public static string CannotCancelProjectRelatedCommand {
            get {
                string ret = ResourceManager.GetString("CannotCancelProjectRelatedCommand", resourceCulture);
                if (ret == null)
                    throw new System.NullReferenceException($"Resource string CannotCancelProjectRelatedCommand is null");
                return ret;
            }
        }
    }
}
