namespace Eldeza.IfcImport.ExternalProcess.Resources {
    using Prisarix.Common.Guard;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически либо с помощью StronglyTypedResourceBuilder
    // класс с помощью таких средств, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.IfcImport.ExternalProcess.Resources.Strings", typeof(Strings).Assembly);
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
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error.
        /// </summary>
        internal static string Error {
            get {
                string value = ResourceManager.GetString("Error", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string Error is null");
                }

                return value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to load or save the IFC file..
        /// </summary>
        internal static string FailedToLoadOrSaveIfc {
            get {
                string value = ResourceManager.GetString("FailedToLoadOrSaveIfc", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string FailedToLoadOrSaveIfc is null");
                }

                return value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Property '{propertyName}' of property set '{propertySetName}' cannot be written to IFC as '{dataTypeName}'..
        /// </summary>
        internal static string IfcExportDataTypeMismatch(object dataTypeName, object propertySetName, object propertyName) {
            ThrowIf.Argument.IsNull(dataTypeName, nameof(dataTypeName));
			ThrowIf.Argument.IsNull(propertySetName, nameof(propertySetName));
			ThrowIf.Argument.IsNull(propertyName, nameof(propertyName));
			string resourceValue = ResourceManager.GetString("IfcExportDataTypeMismatch", resourceCulture);
            if (resourceValue == null)
            {
                throw new global::System.NullReferenceException("Resource string IfcExportDataTypeMismatch is null");
            }
			System.Collections.Generic.Dictionary<string, int> argumentIndexes = new System.Collections.Generic.Dictionary<string, int> {{ "dataTypeName", 0 }, { "propertySetName", 1 }, { "propertyName", 2 }};
			return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceValue, argumentIndexes), dataTypeName, propertySetName, propertyName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The IFC file cannot be opened: it is in use by another program or access to it is denied..
        /// </summary>
        internal static string IfcFileAccessDenied {
            get {
                string value = ResourceManager.GetString("IfcFileAccessDenied", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string IfcFileAccessDenied is null");
                }

                return value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The file is damaged or is not an IFC file..
        /// </summary>
        internal static string IfcFileInvalid {
            get {
                string value = ResourceManager.GetString("IfcFileInvalid", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string IfcFileInvalid is null");
                }

                return value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The IFC file was not found..
        /// </summary>
        internal static string IfcFileNotFound {
            get {
                string value = ResourceManager.GetString("IfcFileNotFound", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string IfcFileNotFound is null");
                }

                return value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на A value of IFC type '{typeName}' is out of the range the program can read..
        /// </summary>
        internal static string IfcValueConversionOverflow(object typeName) {
            ThrowIf.Argument.IsNull(typeName, nameof(typeName));
			string resourceValue = ResourceManager.GetString("IfcValueConversionOverflow", resourceCulture);
            if (resourceValue == null)
            {
                throw new global::System.NullReferenceException("Resource string IfcValueConversionOverflow is null");
            }
			System.Collections.Generic.Dictionary<string, int> argumentIndexes = new System.Collections.Generic.Dictionary<string, int> {{ "typeName", 0 }};
			return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceValue, argumentIndexes), typeName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The value '{value}' of IFC type '{typeName}' is out of the range the program can read..
        /// </summary>
        internal static string IfcValueConversionOverflowWithValue(object typeName, object value) {
            ThrowIf.Argument.IsNull(typeName, nameof(typeName));
			ThrowIf.Argument.IsNull(value, nameof(value));
			string resourceValue = ResourceManager.GetString("IfcValueConversionOverflowWithValue", resourceCulture);
            if (resourceValue == null)
            {
                throw new global::System.NullReferenceException("Resource string IfcValueConversionOverflowWithValue is null");
            }
			System.Collections.Generic.Dictionary<string, int> argumentIndexes = new System.Collections.Generic.Dictionary<string, int> {{ "typeName", 0 }, { "value", 1 }};
			return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceValue, argumentIndexes), typeName, value);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The file '{fileName}' was not found. Reinstall the program..
        /// </summary>
        internal static string MissingFile(object fileName) {
            ThrowIf.Argument.IsNull(fileName, nameof(fileName));
			string resourceValue = ResourceManager.GetString("MissingFile", resourceCulture);
            if (resourceValue == null)
            {
                throw new global::System.NullReferenceException("Resource string MissingFile is null");
            }
			System.Collections.Generic.Dictionary<string, int> argumentIndexes = new System.Collections.Generic.Dictionary<string, int> {{ "fileName", 0 }};
			return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceValue, argumentIndexes), fileName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Not enough memory to process the IFC file..
        /// </summary>
        internal static string OutOfMemoryMessage {
            get {
                string value = ResourceManager.GetString("OutOfMemoryMessage", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string OutOfMemoryMessage is null");
                }

                return value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The IFC file's schema is not supported: only IFC2x3 and IFC4 files can be read..
        /// </summary>
        internal static string UnsupportedIfcFormatMessage {
            get {
                string value = ResourceManager.GetString("UnsupportedIfcFormatMessage", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string UnsupportedIfcFormatMessage is null");
                }

                return value;
            }
        }
    }
}
