namespace Eldeza.ServerUtils.Resources {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.ServerUtils.Resources.Strings", typeof(Strings).Assembly);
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
        ///   Ищет локализованную строку, похожую на Ошибка: {error}.
        /// </summary>
        public static string CantInsertComponentInstance(object error) {
            Guard.ThrowIf.Argument.IsNull(error, nameof(error));
            string value = ResourceManager.GetString("CantInsertComponentInstance", resourceCulture);
            if (value == null) throw new NullReferenceException("Resource string CantInsertComponentInstance is null");
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(value, new System.Collections.Generic.Dictionary<string,int>(){ { "error", 0 } }), error);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось перейти в указанную директорию: &quot;{directoryPath}&quot;.
        /// </summary>
        public static string CouldntFindTheDirectory(object directoryPath) {
            Guard.ThrowIf.Argument.IsNull(directoryPath, nameof(directoryPath));
            string value = ResourceManager.GetString("CouldntFindTheDirectory", resourceCulture);
            if (value == null) throw new NullReferenceException("Resource string CouldntFindTheDirectory is null");
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(value, new System.Collections.Generic.Dictionary<string,int>(){ { "directoryPath", 0 } }), directoryPath);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось найти репозиторий по пути &quot;{repositoryPath}&quot;.
        /// </summary>
        public static string CouldntFindTheRepository(object repositoryPath) {
            Guard.ThrowIf.Argument.IsNull(repositoryPath, nameof(repositoryPath));
            string value = ResourceManager.GetString("CouldntFindTheRepository", resourceCulture);
            if (value == null) throw new NullReferenceException("Resource string CouldntFindTheRepository is null");
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(value, new System.Collections.Generic.Dictionary<string,int>(){ { "repositoryPath", 0 } }), repositoryPath);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Версия проекта не поддерживается в данной версии программы..
        /// </summary>
        public static string TheProjectVersionIsNotSupportedInThisVersionOfTheProgram {
            get {
                string value = ResourceManager.GetString("TheProjectVersionIsNotSupportedInThisVersionOfTheProgram", resourceCulture);
                if (value == null) throw new NullReferenceException("Resource string TheProjectVersionIsNotSupportedInThisVersionOfTheProgram is null");
                return value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заимствование не выполнено, ошибка: {error}.
        /// </summary>
        public static string CloningFailed(object error) {
            Guard.ThrowIf.Argument.IsNull(error, nameof(error));
            string value = ResourceManager.GetString("CloningFailed", resourceCulture);
            if (value == null) throw new NullReferenceException("Resource string CloningFailed is null");
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(value, new System.Collections.Generic.Dictionary<string,int>(){ { "error", 0 } }), error);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нельзя заимствовать объект типа &quot;{typeName}&quot; из PLM-системы в шаблон..
        /// </summary>
        public static string ObjectCanNotBeClonedToTemplateProduct(object typeName) {
            Guard.ThrowIf.Argument.IsNull(typeName, nameof(typeName));
            string value = ResourceManager.GetString("ObjectCanNotBeClonedToTemplateProduct", resourceCulture);
            if (value == null) throw new NullReferenceException("Resource string ObjectCanNotBeClonedToTemplateProduct is null");
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(value, new System.Collections.Generic.Dictionary<string,int>(){ { "typeName", 0 } }), typeName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нельзя заимствовать объект типа &quot;{typeName}&quot; из PLM-системы в комплект документации..
        /// </summary>
        public static string ObjectCanNotBeClonedToDocumentationSet(object typeName) {
            Guard.ThrowIf.Argument.IsNull(typeName, nameof(typeName));
            string value = ResourceManager.GetString("ObjectCanNotBeClonedToDocumentationSet", resourceCulture);
            if (value == null) throw new NullReferenceException("Resource string ObjectCanNotBeClonedToDocumentationSet is null");
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(value, new System.Collections.Generic.Dictionary<string,int>(){ { "typeName", 0 } }), typeName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Объект типа &quot;{typeName}&quot; в PLM-системе можно заимствовать только в комплект документации..
        /// </summary>
        public static string ObjectCanBeClonedOnlyToDocumentationSet(object typeName) {
            Guard.ThrowIf.Argument.IsNull(typeName, nameof(typeName));
            string value = ResourceManager.GetString("ObjectCanBeClonedOnlyToDocumentationSet", resourceCulture);
            if (value == null) throw new NullReferenceException("Resource string ObjectCanBeClonedOnlyToDocumentationSet is null");
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(value, new System.Collections.Generic.Dictionary<string,int>(){ { "typeName", 0 } }), typeName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Привязка к экземпляру &quot;{blanketTypeName}&quot; отсутствует из-за того, что указанный экземпляр не заимствован в PLM-систему..
        /// </summary>
        public static string BoundInstanceIsNotAvailable(object blanketTypeName) {
            Guard.ThrowIf.Argument.IsNull(blanketTypeName, nameof(blanketTypeName));
            string value = ResourceManager.GetString("BoundInstanceIsNotAvailable", resourceCulture);
            if (value == null) throw new NullReferenceException("Resource string BoundInstanceIsNotAvailable is null");
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(value, new System.Collections.Generic.Dictionary<string,int>(){ { "blanketTypeName", 0 } }), blanketTypeName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Объект в PLM-системе не может быть создан из-за отсутствия привязки к вышестоящему. Необходимо добавить привязку к корневому объекту &quot;{optionName}&quot;..
        /// </summary>
        public static string BoundInstanceIsNotCloned(object optionName) {
            Guard.ThrowIf.Argument.IsNull(optionName, nameof(optionName));
            string value = ResourceManager.GetString("BoundInstanceIsNotCloned", resourceCulture);
            if (value == null) throw new NullReferenceException("Resource string BoundInstanceIsNotCloned is null");
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(value, new System.Collections.Generic.Dictionary<string,int>(){ { "optionName", 0 } }), optionName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;{optionName}&quot; не заимствован в PLM-систему. Вид не будет создан..
        /// </summary>
        public static string ViewInfoIsNotAvailable(object optionName) {
            Guard.ThrowIf.Argument.IsNull(optionName, nameof(optionName));
            string value = ResourceManager.GetString("ViewInfoIsNotAvailable", resourceCulture);
            if (value == null) throw new NullReferenceException("Resource string ViewInfoIsNotAvailable is null");
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(value, new System.Collections.Generic.Dictionary<string,int>(){ { "optionName", 0 } }), optionName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Объект в PLM-системе не будет создан из-за занятости обозначения &quot;{familyName}&quot; объектом, не подходящим по типу..
        /// </summary>
        public static string SingleFamilyIsNotCloned(object familyName) {
            Guard.ThrowIf.Argument.IsNull(familyName, nameof(familyName));
            string value = ResourceManager.GetString("SingleFamilyIsNotCloned", resourceCulture);
            if (value == null) throw new NullReferenceException("Resource string SingleFamilyIsNotCloned is null");
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(value, new System.Collections.Generic.Dictionary<string,int>(){ { "familyName", 0 } }), familyName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Зависимость для перемещения объекта в PLM-системе &quot;{instanceName}&quot; сброшена и установлена в константное положение. Если объект будет заимствован в PLM-систему зависимость будет установлена..
        /// </summary>
        public static string ProductInstanceDependentTransformationWasResetAndSetToConstantValue(object instanceName) {
            Guard.ThrowIf.Argument.IsNull(instanceName, nameof(instanceName));
            string value = ResourceManager.GetString("ProductInstanceDependentTransformationWasResetAndSetToConstantValue", resourceCulture);
            if (value == null) throw new NullReferenceException("Resource string ProductInstanceDependentTransformationWasResetAndSetToConstantValue is null");
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(value, new System.Collections.Generic.Dictionary<string,int>(){ { "instanceName", 0 } }), instanceName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Зависимость для перемещения объекта в PLM-системе &quot;{familyName}&quot; сброшена и установлена в константное положение. Если объект будет заимствован в PLM-систему зависимость будет установлена..
        /// </summary>
        public static string FamilyDependentTransformationWasResetAndSetToConstantValue(object familyName) {
            Guard.ThrowIf.Argument.IsNull(familyName, nameof(familyName));
            string value = ResourceManager.GetString("FamilyDependentTransformationWasResetAndSetToConstantValue", resourceCulture);
            if (value == null) throw new NullReferenceException("Resource string FamilyDependentTransformationWasResetAndSetToConstantValue is null");
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(value, new System.Collections.Generic.Dictionary<string,int>(){ { "familyName", 0 } }), familyName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нельзя заимствовать вид &quot;{optionName}&quot; в другой вид. Вид можно заимствовать только в корневой комплект документации, либо для видов, основанных на этом виде..
        /// </summary>
        public static string ViewFamilyCannotBeClonedToAnotherView(object optionName) {
            Guard.ThrowIf.Argument.IsNull(optionName, nameof(optionName));
            string value = ResourceManager.GetString("ViewFamilyCannotBeClonedToAnotherView", resourceCulture);
            if (value == null) throw new NullReferenceException("Resource string ViewFamilyCannotBeClonedToAnotherView is null");
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(value, new System.Collections.Generic.Dictionary<string,int>(){ { "optionName", 0 } }), optionName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нельзя заимствовать семейство документации &quot;{familyName}&quot; в другой вид..
        /// </summary>
        public static string DocumentationFamilyCannotBeClonedToAnotherView(object familyName) {
            Guard.ThrowIf.Argument.IsNull(familyName, nameof(familyName));
            string value = ResourceManager.GetString("DocumentationFamilyCannotBeClonedToAnotherView", resourceCulture);
            if (value == null) throw new NullReferenceException("Resource string DocumentationFamilyCannotBeClonedToAnotherView is null");
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(value, new System.Collections.Generic.Dictionary<string,int>(){ { "familyName", 0 } }), familyName);
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Нельзя заимствовать объект в шаблон &quot;{templateName}&quot;: шаблон принимает только условные обозначения, выноски и фильтры шаблона вида..
        /// </summary>
        public static string NotAllowedInTemplate(object templateName) {
            Guard.ThrowIf.Argument.IsNull(templateName, nameof(templateName));
            string value = ResourceManager.GetString("NotAllowedInTemplate", resourceCulture);
            if (value == null) throw new NullReferenceException("Resource string NotAllowedInTemplate is null");
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(value, new System.Collections.Generic.Dictionary<string,int>(){ { "templateName", 0 } }), templateName);
        }
    }
}
