namespace Eldeza.CommonFileUtils.Resources {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл ресурса .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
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
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.CommonFileUtils.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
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
        ///   Ищет локализованную строку, похожую на Слишком длинный путь к файлу.
        /// </summary>
        public static string SelectedFilePathIsTooLong {
            get {
                string downCastObj = ResourceManager.GetString("SelectedFilePathIsTooLong", resourceCulture);
                if (object.ReferenceEquals(downCastObj, null)) {
                    throw new global::System.NullReferenceException("Resource string SelectedFilePathIsTooLong is null");
                }
                return downCastObj;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет доступа к файлу для чтения.
        /// </summary>
        public static string FileReadAccessDenied {
            get {
                string downCastObj = ResourceManager.GetString("FileReadAccessDenied", resourceCulture);
                if (object.ReferenceEquals(downCastObj, null)) {
                    throw new global::System.NullReferenceException("Resource string FileReadAccessDenied is null");
                }
                return downCastObj;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл не найден.
        /// </summary>
        public static string FileNotFound {
            get {
                string downCastObj = ResourceManager.GetString("FileNotFound", resourceCulture);
                if (object.ReferenceEquals(downCastObj, null)) {
                    throw new global::System.NullReferenceException("Resource string FileNotFound is null");
                }
                return downCastObj;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл {filePath} не существует либо его путь слишком длинный.
        /// </summary>
        public static string FileNotExistsOrPathIsTooLong(object filePath) {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(filePath, nameof(filePath));
            string exceptionMessageTemplate = ResourceManager.GetString("FileNotExistsOrPathIsTooLong", resourceCulture);
            if (object.ReferenceEquals(exceptionMessageTemplate, null)) {
                throw new global::System.NullReferenceException("Resource string FileNotExistsOrPathIsTooLong is null");
            }
            global::System.Collections.Generic.Dictionary<string, int> exceptionMessageArgsMap = new global::System.Collections.Generic.Dictionary<string, int>() {
                {
                    "filePath",
                    0}};
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(exceptionMessageTemplate, exceptionMessageArgsMap), filePath);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Слишком длинный путь к файлу {filename}.
        /// </summary>
        public static string SpecificFilePathIsTooLong(object filename) {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(filename, nameof(filename));
            string exceptionMessageTemplate = ResourceManager.GetString("SpecificFilePathIsTooLong", resourceCulture);
            if (object.ReferenceEquals(exceptionMessageTemplate, null)) {
                throw new global::System.NullReferenceException("Resource string SpecificFilePathIsTooLong is null");
            }
            global::System.Collections.Generic.Dictionary<string, int> exceptionMessageArgsMap = new global::System.Collections.Generic.Dictionary<string, int>() {
                {
                    "filename",
                    0}};
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(exceptionMessageTemplate, exceptionMessageArgsMap), filename);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл {filename} не найден.
        /// </summary>
        public static string SpecificFileNotFound(object filename) {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(filename, nameof(filename));
            string exceptionMessageTemplate = ResourceManager.GetString("SpecificFileNotFound", resourceCulture);
            if (object.ReferenceEquals(exceptionMessageTemplate, null)) {
                throw new global::System.NullReferenceException("Resource string SpecificFileNotFound is null");
            }
            global::System.Collections.Generic.Dictionary<string, int> exceptionMessageArgsMap = new global::System.Collections.Generic.Dictionary<string, int>() {
                {
                    "filename",
                    0}};
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(exceptionMessageTemplate, exceptionMessageArgsMap), filename);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У текущей сессии нет прав для доступа к файлу {filename}.
        /// </summary>
        public static string HasNoPermissionToAccessFile(object filename) {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(filename, nameof(filename));
            string exceptionMessageTemplate = ResourceManager.GetString("HasNoPermissionToAccessFile", resourceCulture);
            if (object.ReferenceEquals(exceptionMessageTemplate, null)) {
                throw new global::System.NullReferenceException("Resource string HasNoPermissionToAccessFile is null");
            }
            global::System.Collections.Generic.Dictionary<string, int> exceptionMessageArgsMap = new global::System.Collections.Generic.Dictionary<string, int>() {
                {
                    "filename",
                    0}};
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(exceptionMessageTemplate, exceptionMessageArgsMap), filename);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно открыть файл {filename} для чтения.
        /// </summary>
        public static string UnableToAccessFile(object filename) {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(filename, nameof(filename));
            string exceptionMessageTemplate = ResourceManager.GetString("UnableToAccessFile", resourceCulture);
            if (object.ReferenceEquals(exceptionMessageTemplate, null)) {
                throw new global::System.NullReferenceException("Resource string UnableToAccessFile is null");
            }
            global::System.Collections.Generic.Dictionary<string, int> exceptionMessageArgsMap = new global::System.Collections.Generic.Dictionary<string, int>() {
                {
                    "filename",
                    0}};
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(exceptionMessageTemplate, exceptionMessageArgsMap), filename);
        }
    }
}
