namespace Eldeza.Api.CollaborationRepository.Resources {
    using System;
    using Prisarix.Common.Guard;
    
    
    /// <summary>
    ///   Класс ресурса со строковыми параметрами и пр. для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс был автоматически создан при помощи StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Diagnostics {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Diagnostics() {
        }
        
        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, использованного этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.Api.CollaborationRepository.Resources.Diagnostics", typeof(Diagnostics).Assembly);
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
        ///   Ищет локализованную строку, похожую на Публикация с ошибками..
        /// </summary>
        public static string PublishingFailed {
            get {
                string resource = ResourceManager.GetString("PublishingFailed", resourceCulture) ?? throw new NullReferenceException("Resource string PublishingFailed is null");
				return resource;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не задан ИД проекта..
        /// </summary>
        public static string ProjectIdNotSet {
            get {
                string resource = ResourceManager.GetString("ProjectIdNotSet", resourceCulture) ?? throw new NullReferenceException("Resource string ProjectIdNotSet is null");
				return resource;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Свойство {0} не найдено..
        /// </summary>
        public static string PropertyNotFound(object fieldId) {
            Guard.ThrowIf.Argument.IsNull(fieldId);
			string resource = ResourceManager.GetString("PropertyNotFound", resourceCulture) ?? throw new NullReferenceException("Resource string PropertyNotFound is null");
			return string.Format(resource, fieldId);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Свойство {0} рассчитывается..
        /// </summary>
        public static string PropertyIsCalculated(object fieldId) {
            Guard.ThrowIf.Argument.IsNull(fieldId);
			string resource = ResourceManager.GetString("PropertyIsCalculated", resourceCulture) ?? throw new NullReferenceException("Resource string PropertyIsCalculated is null");
			return string.Format(resource, fieldId);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Коллец {0} не содержит свойств для ключа..
        /// </summary>
        public static string ProductKeyPropertiesNotFound(object productId) {
            Guard.ThrowIf.Argument.IsNull(productId);
			string resource = ResourceManager.GetString("ProductKeyPropertiesNotFound", resourceCulture) ?? throw new NullReferenceException("Resource string ProductKeyPropertiesNotFound is null");
			return string.Format(resource, productId);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Коллец {0} не содержит свойств..
        /// </summary>
        public static string ProductPropertiesNotFound(object productId) {
            Guard.ThrowIf.Argument.IsNull(productId);
			string resource = ResourceManager.GetString("ProductPropertiesNotFound", resourceCulture) ?? throw new NullReferenceException("Resource string ProductPropertiesNotFound is null");
			return string.Format(resource, productId);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Коллец {0} не смог описать семейство {1}..
        /// </summary>
        public static string FamilyDescriptionNotFound(object productId, object familyFacadeId) {
            Guard.ThrowIf.Argument.IsNull(productId);
            Guard.ThrowIf.Argument.IsNull(familyFacadeId);
			string resource = ResourceManager.GetString("FamilyDescriptionNotFound", resourceCulture) ?? throw new NullReferenceException("Resource string FamilyDescriptionNotFound is null");
			return string.Format(resource, productId, familyFacadeId);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось добавить семейство &apos;{0}&apos; коллцу &apos;{1}&apos;..
        /// </summary>
        public static string FamilyAddFailed(object familyFacadeId, object productId) {
            Guard.ThrowIf.Argument.IsNull(familyFacadeId);
            Guard.ThrowIf.Argument.IsNull(productId);
			string resource = ResourceManager.GetString("FamilyAddFailed", resourceCulture) ?? throw new NullReferenceException("Resource string FamilyAddFailed is null");
			return string.Format(resource, familyFacadeId, productId);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось удалить семейство &apos;{0}&apos; из коллца &apos;{1}&apos;..
        /// </summary>
        public static string FamilyRemoveFailed(object familyFacadeId, object productId) {
            Guard.ThrowIf.Argument.IsNull(familyFacadeId);
            Guard.ThrowIf.Argument.IsNull(productId);
			string resource = ResourceManager.GetString("FamilyRemoveFailed", resourceCulture) ?? throw new NullReferenceException("Resource string FamilyRemoveFailed is null");
			return string.Format(resource, familyFacadeId, productId);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Свойство коллца &apos;{0}&apos; не найдено.
        /// </summary>
        public static string ProductPropertyNotFound(object propertyId) {
            Guard.ThrowIf.Argument.IsNull(propertyId);
			string resource = ResourceManager.GetString("ProductPropertyNotFound", resourceCulture) ?? throw new NullReferenceException("Resource string ProductPropertyNotFound is null");
			return string.Format(resource, propertyId);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изделие колец {0} не содержит свойств для ключа..
        /// </summary>
        public static string ProductInstanceKeyPropertiesNotFound(object productInstance) {
            Guard.ThrowIf.Argument.IsNull(productInstance);
			string resource = ResourceManager.GetString("ProductInstanceKeyPropertiesNotFound", resourceCulture) ?? throw new NullReferenceException("Resource string ProductInstanceKeyPropertiesNotFound is null");
			return string.Format(resource, productInstance);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изделие коллца {0} не содержит свойств..
        /// </summary>
        public static string ProductInstancePropertiesNotFound(object productInstance) {
            Guard.ThrowIf.Argument.IsNull(productInstance);
			string resource = ResourceManager.GetString("ProductInstancePropertiesNotFound", resourceCulture) ?? throw new NullReferenceException("Resource string ProductInstancePropertiesNotFound is null");
			return string.Format(resource, productInstance);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неизвестный тип {0} для свойства {1} семейства {2}..
        /// </summary>
        public static string UnknownPropertyType(object propertyType, object propertyName, object familyName) {
            Guard.ThrowIf.Argument.IsNull(propertyType);
            Guard.ThrowIf.Argument.IsNull(propertyName);
            Guard.ThrowIf.Argument.IsNull(familyName);
			string resource = ResourceManager.GetString("UnknownPropertyType", resourceCulture) ?? throw new NullReferenceException("Resource string UnknownPropertyType is null");
			return string.Format(resource, propertyType, propertyName, familyName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось вырезать графику для линейного изделия &apos;{0}&apos;. {1}.
        /// </summary>
        public static string GraphicCuttingFailed(object linearProduct, object reason) {
            Guard.ThrowIf.Argument.IsNull(linearProduct);
            Guard.ThrowIf.Argument.IsNull(reason);
			string resource = ResourceManager.GetString("GraphicCuttingFailed", resourceCulture) ?? throw new NullReferenceException("Resource string GraphicCuttingFailed is null");
			return string.Format(resource, linearProduct, reason);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось вычислить точки соединения сегментов для линейного изделия &apos;{0}&apos;. {1}.
        /// </summary>
        public static string SegmentConnectionPointsFailed(object linearProduct, object reason) {
            Guard.ThrowIf.Argument.IsNull(linearProduct);
            Guard.ThrowIf.Argument.IsNull(reason);
			string resource = ResourceManager.GetString("SegmentConnectionPointsFailed", resourceCulture) ?? throw new NullReferenceException("Resource string SegmentConnectionPointsFailed is null");
			return string.Format(resource, linearProduct, reason);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Продукция на сервере ({0}) сопоставлена с продукцией в модели более одного раза. Этот случай необходимо немедленно разобрать..
        /// </summary>
        public static string RepositoryProductMatchedMoreThanOnce(object repositoryProductId) {
            Guard.ThrowIf.Argument.IsNull(repositoryProductId);
			string resource = ResourceManager.GetString("RepositoryProductMatchedMoreThanOnce", resourceCulture) ?? throw new NullReferenceException("Resource string RepositoryProductMatchedMoreThanOnce is null");
			return string.Format(resource, repositoryProductId);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Продукция в модели соответствует нескольким продуктам репозитория ({0})..
        /// </summary>
        public static string ModelProductMatchesSeveralRepositoryProducts(object repositoryProductIds) {
            Guard.ThrowIf.Argument.IsNull(repositoryProductIds);
			string resource = ResourceManager.GetString("ModelProductMatchesSeveralRepositoryProducts", resourceCulture) ?? throw new NullReferenceException("Resource string ModelProductMatchesSeveralRepositoryProducts is null");
			return string.Format(resource, repositoryProductIds);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изделие продукции на сервере ({0}) сопоставлена с изделием продукции в модели более одного раза. Этот случай необходимо немедленно разобрать..
        /// </summary>
        public static string RepositoryProductInstanceMatchedMoreThanOnce(object repositoryInstanceId) {
            Guard.ThrowIf.Argument.IsNull(repositoryInstanceId);
			string resource = ResourceManager.GetString("RepositoryProductInstanceMatchedMoreThanOnce", resourceCulture) ?? throw new NullReferenceException("Resource string RepositoryProductInstanceMatchedMoreThanOnce is null");
			return string.Format(resource, repositoryInstanceId);
        }
    }
}
