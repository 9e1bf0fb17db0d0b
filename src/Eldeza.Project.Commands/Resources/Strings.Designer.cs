namespace Eldeza.Project.Commands.Resources {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгим типом для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан программой StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.Project.Commands.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгим типом.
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
        ///   Looks up a localized string similar to Project files (*{extension})|*{extension}.
        /// </summary>
        public static string OpenFileDialogFilter(object extension) {
            Guard.ThrowIf.Argument.IsNull(extension, nameof(extension));
            string e = ResourceManager.GetString("OpenFileDialogFilter", resourceCulture);
            if (e == null) {
                throw new System.NullReferenceException("Resource string OpenFileDialogFilter is null");
            }
            System.Collections.Generic.Dictionary<string,int> c = new System.Collections.Generic.Dictionary<string,int>(1);
            c["extension"] = 0;
            return string.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(e, c), extension);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A repository file with the extension {extension} is required.
        /// </summary>
        public static string RepositoryFileWithExtensionIsRequired(object extension) {
            Guard.ThrowIf.Argument.IsNull(extension, nameof(extension));
            string e = ResourceManager.GetString("RepositoryFileWithExtensionIsRequired", resourceCulture);
            if (e == null) {
                throw new System.NullReferenceException("Resource string RepositoryFileWithExtensionIsRequired is null");
            }
            System.Collections.Generic.Dictionary<string,int> c = new System.Collections.Generic.Dictionary<string,int>(1);
            c["extension"] = 0;
            return string.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(e, c), extension);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to open the project.
        /// </summary>
        public static string UnableToOpenProject {
            get {
                string e = ResourceManager.GetString("UnableToOpenProject", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string UnableToOpenProject is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The repository file {path} does not exist.
        /// </summary>
        public static string RepositoryFileDoesNotExist(object path) {
            Guard.ThrowIf.Argument.IsNull(path, nameof(path));
            string e = ResourceManager.GetString("RepositoryFileDoesNotExist", resourceCulture);
            if (e == null) {
                throw new System.NullReferenceException("Resource string RepositoryFileDoesNotExist is null");
            }
            System.Collections.Generic.Dictionary<string,int> c = new System.Collections.Generic.Dictionary<string,int>(1);
            c["path"] = 0;
            return string.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(e, c), path);
        }
        
    }
}
