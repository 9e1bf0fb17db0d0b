namespace Eldeza.ModelsRepository.DataProvider.Resources {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией, предназначен для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически с помощью StronglyTypedResourceBuilder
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.ModelsRepository.DataProvider.Resources.Strings", typeof(Strings).Assembly);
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
        ///   Ищет локализованную строку, похожую на Добавление графического объекта.
        /// </summary>
        public static string AddingGraphicObject {
            get {
                return ResourceManager.GetString("AddingGraphicObject", resourceCulture) ?? throw new System.NullReferenceException("Resource string AddingGraphicObject is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактирование графического объекта.
        /// </summary>
        public static string EditingGraphicObject {
            get {
                return ResourceManager.GetString("EditingGraphicObject", resourceCulture) ?? throw new System.NullReferenceException("Resource string EditingGraphicObject is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление оборудования.
        /// </summary>
        public static string AddingProduct {
            get {
                return ResourceManager.GetString("AddingProduct", resourceCulture) ?? throw new System.NullReferenceException("Resource string AddingProduct is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление нового экземпляра оборудования.
        /// </summary>
        public static string AddingNewProductInstance {
            get {
                return ResourceManager.GetString("AddingNewProductInstance", resourceCulture) ?? throw new System.NullReferenceException("Resource string AddingNewProductInstance is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление спецификации.
        /// </summary>
        public static string AddingSpecification {
            get {
                return ResourceManager.GetString("AddingSpecification", resourceCulture) ?? throw new System.NullReferenceException("Resource string AddingSpecification is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление табличного вида.
        /// </summary>
        public static string AddingTableView {
            get {
                return ResourceManager.GetString("AddingTableView", resourceCulture) ?? throw new System.NullReferenceException("Resource string AddingTableView is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление вида.
        /// </summary>
        public static string AddingView {
            get {
                return ResourceManager.GetString("AddingView", resourceCulture) ?? throw new System.NullReferenceException("Resource string AddingView is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Чекаут.
        /// </summary>
        public static string Checkout {
            get {
                return ResourceManager.GetString("Checkout", resourceCulture) ?? throw new System.NullReferenceException("Resource string Checkout is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Фиксация.
        /// </summary>
        public static string Commit {
            get {
                return ResourceManager.GetString("Commit", resourceCulture) ?? throw new System.NullReferenceException("Resource string Commit is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбор точки линейного объекта.
        /// </summary>
        public static string GrippingLinearEntity {
            get {
                return ResourceManager.GetString("GrippingLinearEntity", resourceCulture) ?? throw new System.NullReferenceException("Resource string GrippingLinearEntity is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Клонирование объекта.
        /// </summary>
        public static string ObjectCloning {
            get {
                return ResourceManager.GetString("ObjectCloning", resourceCulture) ?? throw new System.NullReferenceException("Resource string ObjectCloning is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление объекта.
        /// </summary>
        public static string ObjectErasing {
            get {
                return ResourceManager.GetString("ObjectErasing", resourceCulture) ?? throw new System.NullReferenceException("Resource string ObjectErasing is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перемещение объекта.
        /// </summary>
        public static string ObjectMoving {
            get {
                return ResourceManager.GetString("ObjectMoving", resourceCulture) ?? throw new System.NullReferenceException("Resource string ObjectMoving is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Повторение вдоль оси.
        /// </summary>
        public static string RepeatGeometryAlongTrace {
            get {
                return ResourceManager.GetString("RepeatGeometryAlongTrace", resourceCulture) ?? throw new System.NullReferenceException("Resource string RepeatGeometryAlongTrace is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактирование объекта.
        /// </summary>
        public static string ObjectGripping {
            get {
                return ResourceManager.GetString("ObjectGripping", resourceCulture) ?? throw new System.NullReferenceException("Resource string ObjectGripping is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление оборудования.
        /// </summary>
        public static string RemovingProduct {
            get {
                return ResourceManager.GetString("RemovingProduct", resourceCulture) ?? throw new System.NullReferenceException("Resource string RemovingProduct is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление вида.
        /// </summary>
        public static string RemovingView {
            get {
                return ResourceManager.GetString("RemovingView", resourceCulture) ?? throw new System.NullReferenceException("Resource string RemovingView is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Транзакция.
        /// </summary>
        public static string Transaction {
            get {
                return ResourceManager.GetString("Transaction", resourceCulture) ?? throw new System.NullReferenceException("Resource string Transaction is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Объединение транзакций.
        /// </summary>
        public static string TransactionsMerging {
            get {
                return ResourceManager.GetString("TransactionsMerging", resourceCulture) ?? throw new System.NullReferenceException("Resource string TransactionsMerging is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Приведение состава вида в порядок.
        /// </summary>
        public static string ObjectSpaceAdjusting {
            get {
                return ResourceManager.GetString("ObjectSpaceAdjusting", resourceCulture) ?? throw new System.NullReferenceException("Resource string ObjectSpaceAdjusting is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение свойства.
        /// </summary>
        public static string ChangeInstanceProperty {
            get {
                return ResourceManager.GetString("ChangeInstanceProperty", resourceCulture) ?? throw new System.NullReferenceException("Resource string ChangeInstanceProperty is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание семейства.
        /// </summary>
        public static string AddingFamily {
            get {
                return ResourceManager.GetString("AddingFamily", resourceCulture) ?? throw new System.NullReferenceException("Resource string AddingFamily is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление привязки отсечения вида.
        /// </summary>
        public static string AddingViewClipReference {
            get {
                return ResourceManager.GetString("AddingViewClipReference", resourceCulture) ?? throw new System.NullReferenceException("Resource string AddingViewClipReference is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление семейства.
        /// </summary>
        public static string RemovingFamily {
            get {
                return ResourceManager.GetString("RemovingFamily", resourceCulture) ?? throw new System.NullReferenceException("Resource string RemovingFamily is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактирование трубы.
        /// </summary>
        public static string EditingPipe {
            get {
                return ResourceManager.GetString("EditingPipe", resourceCulture) ?? throw new System.NullReferenceException("Resource string EditingPipe is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Прокладка трубы.
        /// </summary>
        public static string RoutingPipe {
            get {
                return ResourceManager.GetString("RoutingPipe", resourceCulture) ?? throw new System.NullReferenceException("Resource string RoutingPipe is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установка прозрачности экземпляра в виде.
        /// </summary>
        public static string SetTransparentInstanceToView {
            get {
                return ResourceManager.GetString("SetTransparentInstanceToView", resourceCulture) ?? throw new System.NullReferenceException("Resource string SetTransparentInstanceToView is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление точки подключения.
        /// </summary>
        public static string AddingConnectionPoint {
            get {
                return ResourceManager.GetString("AddingConnectionPoint", resourceCulture) ?? throw new System.NullReferenceException("Resource string AddingConnectionPoint is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Увеличение сфер.
        /// </summary>
        public static string SpheresIncreasing {
            get {
                return ResourceManager.GetString("SpheresIncreasing", resourceCulture) ?? throw new System.NullReferenceException("Resource string SpheresIncreasing is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление лишних сфер.
        /// </summary>
        public static string SpheresRemoving {
            get {
                return ResourceManager.GetString("SpheresRemoving", resourceCulture) ?? throw new System.NullReferenceException("Resource string SpheresRemoving is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Булево.
        /// </summary>
        public static string Bool {
            get {
                return ResourceManager.GetString("Bool", resourceCulture) ?? throw new System.NullReferenceException("Resource string Bool is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пространственный параллелепипед.
        /// </summary>
        public static string BoundingBox3D {
            get {
                return ResourceManager.GetString("BoundingBox3D", resourceCulture) ?? throw new System.NullReferenceException("Resource string BoundingBox3D is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Цвет.
        /// </summary>
        public static string Color {
            get {
                return ResourceManager.GetString("Color", resourceCulture) ?? throw new System.NullReferenceException("Resource string Color is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Координата.
        /// </summary>
        public static string Coordinate {
            get {
                return ResourceManager.GetString("Coordinate", resourceCulture) ?? throw new System.NullReferenceException("Resource string Coordinate is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Id поля, являющегося коллекцией ссылок на объект.
        /// </summary>
        public static string DataReferenceCollectionFieldId {
            get {
                return ResourceManager.GetString("DataReferenceCollectionFieldId", resourceCulture) ?? throw new System.NullReferenceException("Resource string DataReferenceCollectionFieldId is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Id поля, являющегося ссылкой на объект.
        /// </summary>
        public static string DataReferenceFieldId {
            get {
                return ResourceManager.GetString("DataReferenceFieldId", resourceCulture) ?? throw new System.NullReferenceException("Resource string DataReferenceFieldId is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Id поля, содержащего значение.
        /// </summary>
        public static string DataValueFieldId {
            get {
                return ResourceManager.GetString("DataValueFieldId", resourceCulture) ?? throw new System.NullReferenceException("Resource string DataValueFieldId is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Расстояние.
        /// </summary>
        public static string Distance {
            get {
                return ResourceManager.GetString("Distance", resourceCulture) ?? throw new System.NullReferenceException("Resource string Distance is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Double.
        /// </summary>
        public static string Double {
            get {
                return ResourceManager.GetString("Double", resourceCulture) ?? throw new System.NullReferenceException("Resource string Double is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Id семейства.
        /// </summary>
        public static string FamilyId {
            get {
                return ResourceManager.GetString("FamilyId", resourceCulture) ?? throw new System.NullReferenceException("Resource string FamilyId is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Guid.
        /// </summary>
        public static string Guid {
            get {
                return ResourceManager.GetString("Guid", resourceCulture) ?? throw new System.NullReferenceException("Resource string Guid is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Id экземпляра.
        /// </summary>
        public static string InstanceId {
            get {
                return ResourceManager.GetString("InstanceId", resourceCulture) ?? throw new System.NullReferenceException("Resource string InstanceId is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Int.
        /// </summary>
        public static string Int {
            get {
                return ResourceManager.GetString("Int", resourceCulture) ?? throw new System.NullReferenceException("Resource string Int is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Линейная масса.
        /// </summary>
        public static string LinearWeight {
            get {
                return ResourceManager.GetString("LinearWeight", resourceCulture) ?? throw new System.NullReferenceException("Resource string LinearWeight is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Матрица 3D.
        /// </summary>
        public static string Matrix3D {
            get {
                return ResourceManager.GetString("Matrix3D", resourceCulture) ?? throw new System.NullReferenceException("Resource string Matrix3D is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата и время (Nullable).
        /// </summary>
        public static string NullableDateTime {
            get {
                return ResourceManager.GetString("NullableDateTime", resourceCulture) ?? throw new System.NullReferenceException("Resource string NullableDateTime is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Месяц и год (Nullable).
        /// </summary>
        public static string NullableMonthYearDate {
            get {
                return ResourceManager.GetString("NullableMonthYearDate", resourceCulture) ?? throw new System.NullReferenceException("Resource string NullableMonthYearDate is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Положение 3D.
        /// </summary>
        public static string Position3D {
            get {
                return ResourceManager.GetString("Position3D", resourceCulture) ?? throw new System.NullReferenceException("Resource string Position3D is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Id объекта репозитория.
        /// </summary>
        public static string RepositoryObjectId {
            get {
                return ResourceManager.GetString("RepositoryObjectId", resourceCulture) ?? throw new System.NullReferenceException("Resource string RepositoryObjectId is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на String.
        /// </summary>
        public static string String {
            get {
                return ResourceManager.GetString("String", resourceCulture) ?? throw new System.NullReferenceException("Resource string String is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Id объекта определения типа.
        /// </summary>
        public static string TypeDefinitionId {
            get {
                return ResourceManager.GetString("TypeDefinitionId", resourceCulture) ?? throw new System.NullReferenceException("Resource string TypeDefinitionId is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Url.
        /// </summary>
        public static string Url {
            get {
                return ResourceManager.GetString("Url", resourceCulture) ?? throw new System.NullReferenceException("Resource string Url is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вектор 3.
        /// </summary>
        public static string Vector3 {
            get {
                return ResourceManager.GetString("Vector3", resourceCulture) ?? throw new System.NullReferenceException("Resource string Vector3 is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Масса.
        /// </summary>
        public static string Mass {
            get {
                return ResourceManager.GetString("Mass", resourceCulture) ?? throw new System.NullReferenceException("Resource string Mass is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание подстановки вручную.
        /// </summary>
        public static string CreatingCustomOption {
            get {
                return ResourceManager.GetString("CreatingCustomOption", resourceCulture) ?? throw new System.NullReferenceException("Resource string CreatingCustomOption is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение {itemName}.
        /// </summary>
        public static string ConstantValueOf(object itemName) {
            if (itemName is null) throw new System.ArgumentNullException(nameof(itemName));
            string intermediate = ResourceManager.GetString("ConstantValueOf", resourceCulture) ?? throw new System.NullReferenceException("Resource string ConstantValueOf is null");
            System.Collections.Generic.Dictionary<string, int> param_map = new System.Collections.Generic.Dictionary<string, int>() { 
                { "itemName", 0} };
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(intermediate, param_map), itemName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Список {itemName}.
        /// </summary>
        public static string ListOf(object itemName) {
            if (itemName is null) throw new System.ArgumentNullException(nameof(itemName));
            string intermediate = ResourceManager.GetString("ListOf", resourceCulture) ?? throw new System.NullReferenceException("Resource string ListOf is null");
            System.Collections.Generic.Dictionary<string, int> param_map = new System.Collections.Generic.Dictionary<string, int>() { 
                { "itemName", 0} };
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(intermediate, param_map), itemName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Набор {itemName}.
        /// </summary>
        public static string SetOf(object itemName) {
            if (itemName is null) throw new System.ArgumentNullException(nameof(itemName));
            string intermediate = ResourceManager.GetString("SetOf", resourceCulture) ?? throw new System.NullReferenceException("Resource string SetOf is null");
            System.Collections.Generic.Dictionary<string, int> param_map = new System.Collections.Generic.Dictionary<string, int>() { 
                { "itemName", 0} };
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(intermediate, param_map), itemName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Делегированное значение {itemName}.
        /// </summary>
        public static string DelegatedValueOf(object itemName) {
            if (itemName is null) throw new System.ArgumentNullException(nameof(itemName));
            string intermediate = ResourceManager.GetString("DelegatedValueOf", resourceCulture) ?? throw new System.NullReferenceException("Resource string DelegatedValueOf is null");
            System.Collections.Generic.Dictionary<string, int> param_map = new System.Collections.Generic.Dictionary<string, int>() { 
                { "itemName", 0} };
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(intermediate, param_map), itemName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление спецификации.
        /// </summary>
        public static string RemovingSpecification {
            get {
                return ResourceManager.GetString("RemovingSpecification", resourceCulture) ?? throw new System.NullReferenceException("Resource string RemovingSpecification is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление табличного вида.
        /// </summary>
        public static string RemovingTableView {
            get {
                return ResourceManager.GetString("RemovingTableView", resourceCulture) ?? throw new System.NullReferenceException("Resource string RemovingTableView is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление модели из IFC.
        /// </summary>
        public static string AddingModelFromIFC {
            get {
                return ResourceManager.GetString("AddingModelFromIFC", resourceCulture) ?? throw new System.NullReferenceException("Resource string AddingModelFromIFC is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установка ссылки на сегмент трубы.
        /// </summary>
        public static string SettingPipeSegmentReference {
            get {
                return ResourceManager.GetString("SettingPipeSegmentReference", resourceCulture) ?? throw new System.NullReferenceException("Resource string SettingPipeSegmentReference is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание этажа.
        /// </summary>
        public static string AddingLevel {
            get {
                return ResourceManager.GetString("AddingLevel", resourceCulture) ?? throw new System.NullReferenceException("Resource string AddingLevel is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изоляция этажа.
        /// </summary>
        public static string IsolatingLevel {
            get {
                return ResourceManager.GetString("IsolatingLevel", resourceCulture) ?? throw new System.NullReferenceException("Resource string IsolatingLevel is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отображение всех этажей.
        /// </summary>
        public static string ShowingAllLevels {
            get {
                return ResourceManager.GetString("ShowingAllLevels", resourceCulture) ?? throw new System.NullReferenceException("Resource string ShowingAllLevels is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Порядок свойств оборудования для отображения в спецификации и табличном виде.
        /// </summary>
        public static string SetProductPropertiesOrder {
            get {
                return ResourceManager.GetString("SetProductPropertiesOrder", resourceCulture) ?? throw new System.NullReferenceException("Resource string SetProductPropertiesOrder is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Id поля со ссылкой на объект.
        /// </summary>
        public static string RepositoryObjectFieldId {
            get {
                return ResourceManager.GetString("RepositoryObjectFieldId", resourceCulture) ?? throw new System.NullReferenceException("Resource string RepositoryObjectFieldId is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Словарь {keyName} - {valueName}.
        /// </summary>
        public static string DictionaryOf(object keyName, object valueName) {
            if (keyName is null) throw new System.ArgumentNullException(nameof(keyName));
            if (valueName is null) throw new System.ArgumentNullException(nameof(valueName));
            string intermediate = ResourceManager.GetString("DictionaryOf", resourceCulture) ?? throw new System.NullReferenceException("Resource string DictionaryOf is null");
            System.Collections.Generic.Dictionary<string, int> param_map = new System.Collections.Generic.Dictionary<string, int>() { 
                { "keyName", 0}, { "valueName", 1} };
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(intermediate, param_map), keyName, valueName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление свойства в подстановку вручную.
        /// </summary>
        public static string AddingPropertyToCustomOption {
            get {
                return ResourceManager.GetString("AddingPropertyToCustomOption", resourceCulture) ?? throw new System.NullReferenceException("Resource string AddingPropertyToCustomOption is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление свойства из подстановки вручную.
        /// </summary>
        public static string RemovingPropertyFromCustomOption {
            get {
                return ResourceManager.GetString("RemovingPropertyFromCustomOption", resourceCulture) ?? throw new System.NullReferenceException("Resource string RemovingPropertyFromCustomOption is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновление подстановки вручную.
        /// </summary>
        public static string UpdatingCustomOption {
            get {
                return ResourceManager.GetString("UpdatingCustomOption", resourceCulture) ?? throw new System.NullReferenceException("Resource string UpdatingCustomOption is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновление свойства в подстановке вручную.
        /// </summary>
        public static string UpdatingPropertyInCustomOption {
            get {
                return ResourceManager.GetString("UpdatingPropertyInCustomOption", resourceCulture) ?? throw new System.NullReferenceException("Resource string UpdatingPropertyInCustomOption is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Импорт расчетного объекта.
        /// </summary>
        public static string ComponentImport {
            get {
                return ResourceManager.GetString("ComponentImport", resourceCulture) ?? throw new System.NullReferenceException("Resource string ComponentImport is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Экспорт расчетного объекта.
        /// </summary>
        public static string ComponentExport {
            get {
                return ResourceManager.GetString("ComponentExport", resourceCulture) ?? throw new System.NullReferenceException("Resource string ComponentExport is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Формула {itemName}.
        /// </summary>
        public static string FormulaValueOf(object itemName) {
            if (itemName is null) throw new System.ArgumentNullException(nameof(itemName));
            string intermediate = ResourceManager.GetString("FormulaValueOf", resourceCulture) ?? throw new System.NullReferenceException("Resource string FormulaValueOf is null");
            System.Collections.Generic.Dictionary<string, int> param_map = new System.Collections.Generic.Dictionary<string, int>() { 
                { "itemName", 0} };
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(intermediate, param_map), itemName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Косвенная формула {itemName}.
        /// </summary>
        public static string IndirectFormulaValueOf(object itemName) {
            if (itemName is null) throw new System.ArgumentNullException(nameof(itemName));
            string intermediate = ResourceManager.GetString("IndirectFormulaValueOf", resourceCulture) ?? throw new System.NullReferenceException("Resource string IndirectFormulaValueOf is null");
            System.Collections.Generic.Dictionary<string, int> param_map = new System.Collections.Generic.Dictionary<string, int>() { 
                { "itemName", 0} };
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(intermediate, param_map), itemName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Переименование ветки.
        /// </summary>
        public static string RenamingBranch {
            get {
                return ResourceManager.GetString("RenamingBranch", resourceCulture) ?? throw new System.NullReferenceException("Resource string RenamingBranch is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Направление.
        /// </summary>
        public static string SpaceVector {
            get {
                return ResourceManager.GetString("SpaceVector", resourceCulture) ?? throw new System.NullReferenceException("Resource string SpaceVector is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Угол.
        /// </summary>
        public static string Angle {
            get {
                return ResourceManager.GetString("Angle", resourceCulture) ?? throw new System.NullReferenceException("Resource string Angle is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Длина.
        /// </summary>
        public static string Length {
            get {
                return ResourceManager.GetString("Length", resourceCulture) ?? throw new System.NullReferenceException("Resource string Length is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Главный угол.
        /// </summary>
        public static string PrincipalAngle {
            get {
                return ResourceManager.GetString("PrincipalAngle", resourceCulture) ?? throw new System.NullReferenceException("Resource string PrincipalAngle is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Метр.
        /// </summary>
        public static string Meter {
            get {
                return ResourceManager.GetString("Meter", resourceCulture) ?? throw new System.NullReferenceException("Resource string Meter is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сетка.
        /// </summary>
        public static string Mesh {
            get {
                return ResourceManager.GetString("Mesh", resourceCulture) ?? throw new System.NullReferenceException("Resource string Mesh is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на UInt.
        /// </summary>
        public static string UInt {
            get {
                return ResourceManager.GetString("UInt", resourceCulture) ?? throw new System.NullReferenceException("Resource string UInt is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Транзакция.
        /// </summary>
        public static string TransactionDescription {
            get {
                return ResourceManager.GetString("TransactionDescription", resourceCulture) ?? throw new System.NullReferenceException("Resource string TransactionDescription is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Двумерное пространственное положение объекта.
        /// </summary>
        public static string Position2D {
            get {
                return ResourceManager.GetString("Position2D", resourceCulture) ?? throw new System.NullReferenceException("Resource string Position2D is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Путь к условному изображению.
        /// </summary>
        public static string GraphicSymbolPath {
            get {
                return ResourceManager.GetString("GraphicSymbolPath", resourceCulture) ?? throw new System.NullReferenceException("Resource string GraphicSymbolPath is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение точки подключения.
        /// </summary>
        public static string ChangingConnectionPoint {
            get {
                return ResourceManager.GetString("ChangingConnectionPoint", resourceCulture) ?? throw new System.NullReferenceException("Resource string ChangingConnectionPoint is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Давление.
        /// </summary>
        public static string Pressure {
            get {
                return ResourceManager.GetString("Pressure", resourceCulture) ?? throw new System.NullReferenceException("Resource string Pressure is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Скорость.
        /// </summary>
        public static string Speed {
            get {
                return ResourceManager.GetString("Speed", resourceCulture) ?? throw new System.NullReferenceException("Resource string Speed is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Объёмный расход.
        /// </summary>
        public static string VolumetricFlow {
            get {
                return ResourceManager.GetString("VolumetricFlow", resourceCulture) ?? throw new System.NullReferenceException("Resource string VolumetricFlow is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Площадь.
        /// </summary>
        public static string Area {
            get {
                return ResourceManager.GetString("Area", resourceCulture) ?? throw new System.NullReferenceException("Resource string Area is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пара давлений и скоростей.
        /// </summary>
        public static string SpeedPressurePair {
            get {
                return ResourceManager.GetString("SpeedPressurePair", resourceCulture) ?? throw new System.NullReferenceException("Resource string SpeedPressurePair is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неотрицательное число.
        /// </summary>
        public static string NonNegativeScalar {
            get {
                return ResourceManager.GetString("NonNegativeScalar", resourceCulture) ?? throw new System.NullReferenceException("Resource string NonNegativeScalar is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перечисление.
        /// </summary>
        public static string Enum {
            get {
                return ResourceManager.GetString("Enum", resourceCulture) ?? throw new System.NullReferenceException("Resource string Enum is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Температура.
        /// </summary>
        public static string Temperature {
            get {
                return ResourceManager.GetString("Temperature", resourceCulture) ?? throw new System.NullReferenceException("Resource string Temperature is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Паскаль.
        /// </summary>
        public static string Pascal {
            get {
                return ResourceManager.GetString("Pascal", resourceCulture) ?? throw new System.NullReferenceException("Resource string Pascal is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Порядок спецификаций в проекте.
        /// </summary>
        public static string SetSpecificationOrder {
            get {
                return ResourceManager.GetString("SetSpecificationOrder", resourceCulture) ?? throw new System.NullReferenceException("Resource string SetSpecificationOrder is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Импорт подстановки вручную.
        /// </summary>
        public static string CustomOptionImport {
            get {
                return ResourceManager.GetString("CustomOptionImport", resourceCulture) ?? throw new System.NullReferenceException("Resource string CustomOptionImport is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пара давление - скорость {pressure}, {speed}.
        /// </summary>
        public static string SpeedPressurePairDescription(object pressure, object speed) {
            if (pressure is null) throw new System.ArgumentNullException(nameof(pressure));
            if (speed is null) throw new System.ArgumentNullException(nameof(speed));
            string intermediate = ResourceManager.GetString("SpeedPressurePairDescription", resourceCulture) ?? throw new System.NullReferenceException("Resource string SpeedPressurePairDescription is null");
            System.Collections.Generic.Dictionary<string, int> param_map = new System.Collections.Generic.Dictionary<string, int>() { 
                { "pressure", 0}, { "speed", 1} };
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(intermediate, param_map), pressure, speed);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Многострочное текстовое поле.
        /// </summary>
        public static string Multiline {
            get {
                return ResourceManager.GetString("Multiline", resourceCulture) ?? throw new System.NullReferenceException("Resource string Multiline is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Интервал времени календаря.
        /// </summary>
        public static string CalendarTimeInterval {
            get {
                return ResourceManager.GetString("CalendarTimeInterval", resourceCulture) ?? throw new System.NullReferenceException("Resource string CalendarTimeInterval is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Временной интервал.
        /// </summary>
        public static string Time {
            get {
                return ResourceManager.GetString("Time", resourceCulture) ?? throw new System.NullReferenceException("Resource string Time is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Деньги.
        /// </summary>
        public static string Money {
            get {
                return ResourceManager.GetString("Money", resourceCulture) ?? throw new System.NullReferenceException("Resource string Money is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Напряжение.
        /// </summary>
        public static string Voltage {
            get {
                return ResourceManager.GetString("Voltage", resourceCulture) ?? throw new System.NullReferenceException("Resource string Voltage is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ток.
        /// </summary>
        public static string Current {
            get {
                return ResourceManager.GetString("Current", resourceCulture) ?? throw new System.NullReferenceException("Resource string Current is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сопротивление.
        /// </summary>
        public static string Resistance {
            get {
                return ResourceManager.GetString("Resistance", resourceCulture) ?? throw new System.NullReferenceException("Resource string Resistance is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удельное электрическое сопротивление проводника.
        /// </summary>
        public static string WireResistivity {
            get {
                return ResourceManager.GetString("WireResistivity", resourceCulture) ?? throw new System.NullReferenceException("Resource string WireResistivity is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Мощность.
        /// </summary>
        public static string Power {
            get {
                return ResourceManager.GetString("Power", resourceCulture) ?? throw new System.NullReferenceException("Resource string Power is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Световой поток.
        /// </summary>
        public static string LuminousFlux {
            get {
                return ResourceManager.GetString("LuminousFlux", resourceCulture) ?? throw new System.NullReferenceException("Resource string LuminousFlux is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Яркость.
        /// </summary>
        public static string Luminance {
            get {
                return ResourceManager.GetString("Luminance", resourceCulture) ?? throw new System.NullReferenceException("Resource string Luminance is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Доля от целого.
        /// </summary>
        public static string FractionOfWhole {
            get {
                return ResourceManager.GetString("FractionOfWhole", resourceCulture) ?? throw new System.NullReferenceException("Resource string FractionOfWhole is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление нового помещения.
        /// </summary>
        public static string AddingNewRoom {
            get {
                return ResourceManager.GetString("AddingNewRoom", resourceCulture) ?? throw new System.NullReferenceException("Resource string AddingNewRoom is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Назначение назначения системы помещению.
        /// </summary>
        public static string SetSystem {
            get {
                return ResourceManager.GetString("SetSystem", resourceCulture) ?? throw new System.NullReferenceException("Resource string SetSystem is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление нового здания.
        /// </summary>
        public static string AddingNewBuilding {
            get {
                return ResourceManager.GetString("AddingNewBuilding", resourceCulture) ?? throw new System.NullReferenceException("Resource string AddingNewBuilding is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление точки в помещение.
        /// </summary>
        public static string AddingNewPointToRoom {
            get {
                return ResourceManager.GetString("AddingNewPointToRoom", resourceCulture) ?? throw new System.NullReferenceException("Resource string AddingNewPointToRoom is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление точки из помещения.
        /// </summary>
        public static string RemovingPointFromRoom {
            get {
                return ResourceManager.GetString("RemovingPointFromRoom", resourceCulture) ?? throw new System.NullReferenceException("Resource string RemovingPointFromRoom is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пара объёмный расход - давление.
        /// </summary>
        public static string VolumetricFlowPressurePair {
            get {
                return ResourceManager.GetString("VolumetricFlowPressurePair", resourceCulture) ?? throw new System.NullReferenceException("Resource string VolumetricFlowPressurePair is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление нового оборудования из шаблона оборудования.
        /// </summary>
        public static string AddingNewProductFromTemplate {
            get {
                return ResourceManager.GetString("AddingNewProductFromTemplate", resourceCulture) ?? throw new System.NullReferenceException("Resource string AddingNewProductFromTemplate is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление копии оборудования.
        /// </summary>
        public static string AddingProductCopy {
            get {
                return ResourceManager.GetString("AddingProductCopy", resourceCulture) ?? throw new System.NullReferenceException("Resource string AddingProductCopy is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление копии вида.
        /// </summary>
        public static string AddingViewCopy {
            get {
                return ResourceManager.GetString("AddingViewCopy", resourceCulture) ?? throw new System.NullReferenceException("Resource string AddingViewCopy is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Килограмм.
        /// </summary>
        public static string Kilogram {
            get {
                return ResourceManager.GetString("Kilogram", resourceCulture) ?? throw new System.NullReferenceException("Resource string Kilogram is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Квадратный метр.
        /// </summary>
        public static string SquareMeter {
            get {
                return ResourceManager.GetString("SquareMeter", resourceCulture) ?? throw new System.NullReferenceException("Resource string SquareMeter is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Описание неизвестной транзакции.
        /// </summary>
        public static string UnknownTransaction {
            get {
                return ResourceManager.GetString("UnknownTransaction", resourceCulture) ?? throw new System.NullReferenceException("Resource string UnknownTransaction is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Положительное число.
        /// </summary>
        public static string PositiveScalar {
            get {
                return ResourceManager.GetString("PositiveScalar", resourceCulture) ?? throw new System.NullReferenceException("Resource string PositiveScalar is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Площадь сечения заполнения.
        /// </summary>
        public static string FillCrossSectionArea {
            get {
                return ResourceManager.GetString("FillCrossSectionArea", resourceCulture) ?? throw new System.NullReferenceException("Resource string FillCrossSectionArea is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление параметрической графики.
        /// </summary>
        public static string AddParametricGraphic {
            get {
                return ResourceManager.GetString("AddParametricGraphic", resourceCulture) ?? throw new System.NullReferenceException("Resource string AddParametricGraphic is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Замена параметрической графики.
        /// </summary>
        public static string ReplaceParametricGraphic {
            get {
                return ResourceManager.GetString("ReplaceParametricGraphic", resourceCulture) ?? throw new System.NullReferenceException("Resource string ReplaceParametricGraphic is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ByteArray.
        /// </summary>
        public static string ByteArray {
            get {
                return ResourceManager.GetString("ByteArray", resourceCulture) ?? throw new System.NullReferenceException("Resource string ByteArray is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Килограмм на метр.
        /// </summary>
        public static string KilogramPerMeter {
            get {
                return ResourceManager.GetString("KilogramPerMeter", resourceCulture) ?? throw new System.NullReferenceException("Resource string KilogramPerMeter is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Радиан.
        /// </summary>
        public static string Radian {
            get {
                return ResourceManager.GetString("Radian", resourceCulture) ?? throw new System.NullReferenceException("Resource string Radian is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Импорт точек подключения из параметрической графики.
        /// </summary>
        public static string ImportConnectionPointsFromParametricGraphic {
            get {
                return ResourceManager.GetString("ImportConnectionPointsFromParametricGraphic", resourceCulture) ?? throw new System.NullReferenceException("Resource string ImportConnectionPointsFromParametricGraphic is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Элиптическое сечение.
        /// </summary>
        public static string EllipseProfile {
            get {
                return ResourceManager.GetString("EllipseProfile", resourceCulture) ?? throw new System.NullReferenceException("Resource string EllipseProfile is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Прямоугольное сечение.
        /// </summary>
        public static string RectProfile {
            get {
                return ResourceManager.GetString("RectProfile", resourceCulture) ?? throw new System.NullReferenceException("Resource string RectProfile is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сечение участка трубы или воздуховода.
        /// </summary>
        public static string Profile {
            get {
                return ResourceManager.GetString("Profile", resourceCulture) ?? throw new System.NullReferenceException("Resource string Profile is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры экземпляра.
        /// </summary>
        public static string ParametricGraphicState {
            get {
                return ResourceManager.GetString("ParametricGraphicState", resourceCulture) ?? throw new System.NullReferenceException("Resource string ParametricGraphicState is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Опции созданные пользователем.
        /// </summary>
        public static string CreatedByUserOptions {
            get {
                return ResourceManager.GetString("CreatedByUserOptions", resourceCulture) ?? throw new System.NullReferenceException("Resource string CreatedByUserOptions is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Опции переноса данных из IFC.
        /// </summary>
        public static string IFCOptions {
            get {
                return ResourceManager.GetString("IFCOptions", resourceCulture) ?? throw new System.NullReferenceException("Resource string IFCOptions is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Опции параметрической графики.
        /// </summary>
        public static string ParametricGraphicOptions {
            get {
                return ResourceManager.GetString("ParametricGraphicOptions", resourceCulture) ?? throw new System.NullReferenceException("Resource string ParametricGraphicOptions is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конвертация точек подключения.
        /// </summary>
        public static string ConvertConnectionPoints {
            get {
                return ResourceManager.GetString("ConvertConnectionPoints", resourceCulture) ?? throw new System.NullReferenceException("Resource string ConvertConnectionPoints is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Переворот нормали точки подключения.
        /// </summary>
        public static string ReversingConnectionPointNormal {
            get {
                return ResourceManager.GetString("ReversingConnectionPointNormal", resourceCulture) ?? throw new System.NullReferenceException("Resource string ReversingConnectionPointNormal is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поворот точки подключения вокруг ее нормали.
        /// </summary>
        public static string RotatingConnectionPointAroundNormal {
            get {
                return ResourceManager.GetString("RotatingConnectionPointAroundNormal", resourceCulture) ?? throw new System.NullReferenceException("Resource string RotatingConnectionPointAroundNormal is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конвертация графики.
        /// </summary>
        public static string ConvertGraphics {
            get {
                return ResourceManager.GetString("ConvertGraphics", resourceCulture) ?? throw new System.NullReferenceException("Resource string ConvertGraphics is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на По расчётной скорости.
        /// </summary>
        public static string ByCalculatedVelocity {
            get {
                return ResourceManager.GetString("ByCalculatedVelocity", resourceCulture) ?? throw new System.NullReferenceException("Resource string ByCalculatedVelocity is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на По системе.
        /// </summary>
        public static string BySystem {
            get {
                return ResourceManager.GetString("BySystem", resourceCulture) ?? throw new System.NullReferenceException("Resource string BySystem is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Режим подсветки элементов.
        /// </summary>
        public static string ElementHighlightingMode {
            get {
                return ResourceManager.GetString("ElementHighlightingMode", resourceCulture) ?? throw new System.NullReferenceException("Resource string ElementHighlightingMode is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Без подсветки.
        /// </summary>
        public static string WithoutHighlighting {
            get {
                return ResourceManager.GetString("WithoutHighlighting", resourceCulture) ?? throw new System.NullReferenceException("Resource string WithoutHighlighting is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SpeedColorPair.
        /// </summary>
        public static string SpeedColorPair {
            get {
                return ResourceManager.GetString("SpeedColorPair", resourceCulture) ?? throw new System.NullReferenceException("Resource string SpeedColorPair is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конвертация входа системы вентиляции.
        /// </summary>
        public static string ConvertVentilationSystemEnter {
            get {
                return ResourceManager.GetString("ConvertVentilationSystemEnter", resourceCulture) ?? throw new System.NullReferenceException("Resource string ConvertVentilationSystemEnter is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновление линейного объёма.
        /// </summary>
        public static string UpdatingLinearVolume {
            get {
                return ResourceManager.GetString("UpdatingLinearVolume", resourceCulture) ?? throw new System.NullReferenceException("Resource string UpdatingLinearVolume is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Площадь сечения заполнения, указанная меткой.
        /// </summary>
        public static string TaggedCrossSectionArea {
            get {
                return ResourceManager.GetString("TaggedCrossSectionArea", resourceCulture) ?? throw new System.NullReferenceException("Resource string TaggedCrossSectionArea is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ProductDeprecating.
        /// </summary>
        public static string ProductDeprecating {
            get {
                return ResourceManager.GetString("ProductDeprecating", resourceCulture) ?? throw new System.NullReferenceException("Resource string ProductDeprecating is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ProductsRestoring.
        /// </summary>
        public static string ProductsRestoring {
            get {
                return ResourceManager.GetString("ProductsRestoring", resourceCulture) ?? throw new System.NullReferenceException("Resource string ProductsRestoring is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Полоска.
        /// </summary>
        public static string Strip {
            get {
                return ResourceManager.GetString("Strip", resourceCulture) ?? throw new System.NullReferenceException("Resource string Strip is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновление профиля выборки элементов панели составных элементов.
        /// </summary>
        public static string UpdatingTableViewProfile {
            get {
                return ResourceManager.GetString("UpdatingTableViewProfile", resourceCulture) ?? throw new System.NullReferenceException("Resource string UpdatingTableViewProfile is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Путь к файлу.
        /// </summary>
        public static string FilePath {
            get {
                return ResourceManager.GetString("FilePath", resourceCulture) ?? throw new System.NullReferenceException("Resource string FilePath is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Идентификатор поля семейства.
        /// </summary>
        public static string FamilyFieldIdentifier {
            get {
                return ResourceManager.GetString("FamilyFieldIdentifier", resourceCulture) ?? throw new System.NullReferenceException("Resource string FamilyFieldIdentifier is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Идентификатор поля вложенного семейства.
        /// </summary>
        public static string NestedFamilyFieldIdentifier {
            get {
                return ResourceManager.GetString("NestedFamilyFieldIdentifier", resourceCulture) ?? throw new System.NullReferenceException("Resource string NestedFamilyFieldIdentifier is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Типированный объект.
        /// </summary>
        public static string TypedObject {
            get {
                return ResourceManager.GetString("TypedObject", resourceCulture) ?? throw new System.NullReferenceException("Resource string TypedObject is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Здание проекции.
        /// </summary>
        public static string BuildingOfProjection {
            get {
                return ResourceManager.GetString("BuildingOfProjection", resourceCulture) ?? throw new System.NullReferenceException("Resource string BuildingOfProjection is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на CommitAmendment.
        /// </summary>
        public static string CommitAmendment {
            get {
                return ResourceManager.GetString("CommitAmendment", resourceCulture) ?? throw new System.NullReferenceException("Resource string CommitAmendment is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на MergeConflictsResolving.
        /// </summary>
        public static string MergeConflictsResolving {
            get {
                return ResourceManager.GetString("MergeConflictsResolving", resourceCulture) ?? throw new System.NullReferenceException("Resource string MergeConflictsResolving is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновление профиля выборки элементов соединения.
        /// </summary>
        public static string UpdatingJointElementsSelectionProfile {
            get {
                return ResourceManager.GetString("UpdatingJointElementsSelectionProfile", resourceCulture) ?? throw new System.NullReferenceException("Resource string UpdatingJointElementsSelectionProfile is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Точки врезки поверхности.
        /// </summary>
        public static string SurfaceIncutPoints {
            get {
                return ResourceManager.GetString("SurfaceIncutPoints", resourceCulture) ?? throw new System.NullReferenceException("Resource string SurfaceIncutPoints is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Точка врезки.
        /// </summary>
        public static string IncutPoint {
            get {
                return ResourceManager.GetString("IncutPoint", resourceCulture) ?? throw new System.NullReferenceException("Resource string IncutPoint is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на AnyLevel.
        /// </summary>
        public static string AnyLevel {
            get {
                return ResourceManager.GetString("AnyLevel", resourceCulture) ?? throw new System.NullReferenceException("Resource string AnyLevel is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на FamilyLocation.
        /// </summary>
        public static string FamilyLocation {
            get {
                return ResourceManager.GetString("FamilyLocation", resourceCulture) ?? throw new System.NullReferenceException("Resource string FamilyLocation is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ParentAnyLevel.
        /// </summary>
        public static string ParentAnyLevel {
            get {
                return ResourceManager.GetString("ParentAnyLevel", resourceCulture) ?? throw new System.NullReferenceException("Resource string ParentAnyLevel is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Self.
        /// </summary>
        public static string Self {
            get {
                return ResourceManager.GetString("Self", resourceCulture) ?? throw new System.NullReferenceException("Resource string Self is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SpecificLevel.
        /// </summary>
        public static string SpecificLevel {
            get {
                return ResourceManager.GetString("SpecificLevel", resourceCulture) ?? throw new System.NullReferenceException("Resource string SpecificLevel is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вид оператора сравнения.
        /// </summary>
        public static string ComparisonOperator {
            get {
                return ResourceManager.GetString("ComparisonOperator", resourceCulture) ?? throw new System.NullReferenceException("Resource string ComparisonOperator is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не учитывать в фильтре.
        /// </summary>
        public static string NotSpecified {
            get {
                return ResourceManager.GetString("NotSpecified", resourceCulture) ?? throw new System.NullReferenceException("Resource string NotSpecified is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Содержит.
        /// </summary>
        public static string Contains {
            get {
                return ResourceManager.GetString("Contains", resourceCulture) ?? throw new System.NullReferenceException("Resource string Contains is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не содержит.
        /// </summary>
        public static string DoesNotContain {
            get {
                return ResourceManager.GetString("DoesNotContain", resourceCulture) ?? throw new System.NullReferenceException("Resource string DoesNotContain is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не заканчивается на.
        /// </summary>
        public static string DoesNotEndWith {
            get {
                return ResourceManager.GetString("DoesNotEndWith", resourceCulture) ?? throw new System.NullReferenceException("Resource string DoesNotEndWith is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не начинается с.
        /// </summary>
        public static string DoesNotStartWith {
            get {
                return ResourceManager.GetString("DoesNotStartWith", resourceCulture) ?? throw new System.NullReferenceException("Resource string DoesNotStartWith is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заканчивается на.
        /// </summary>
        public static string EndsWith {
            get {
                return ResourceManager.GetString("EndsWith", resourceCulture) ?? throw new System.NullReferenceException("Resource string EndsWith is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Начинается с.
        /// </summary>
        public static string StartsWith {
            get {
                return ResourceManager.GetString("StartsWith", resourceCulture) ?? throw new System.NullReferenceException("Resource string StartsWith is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Условие отбора по свойству.
        /// </summary>
        public static string PropertyFilterCondition {
            get {
                return ResourceManager.GetString("PropertyFilterCondition", resourceCulture) ?? throw new System.NullReferenceException("Resource string PropertyFilterCondition is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновление свойств листа по шаблону видового экрана.
        /// </summary>
        public static string UpdatingDwgViewTemplate {
            get {
                return ResourceManager.GetString("UpdatingDwgViewTemplate", resourceCulture) ?? throw new System.NullReferenceException("Resource string UpdatingDwgViewTemplate is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отсутствие местоположения семейства.
        /// </summary>
        public static string AbsenceFamilyLocation {
            get {
                return ResourceManager.GetString("AbsenceFamilyLocation", resourceCulture) ?? throw new System.NullReferenceException("Resource string AbsenceFamilyLocation is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Все этажи.
        /// </summary>
        public static string AllLevels {
            get {
                return ResourceManager.GetString("AllLevels", resourceCulture) ?? throw new System.NullReferenceException("Resource string AllLevels is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание графического листа.
        /// </summary>
        public static string AddingGraphicalLayout {
            get {
                return ResourceManager.GetString("AddingGraphicalLayout", resourceCulture) ?? throw new System.NullReferenceException("Resource string AddingGraphicalLayout is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновление свойств графического слоя по шаблонам видовых экранов.
        /// </summary>
        public static string ApplyDwgViewTemplate {
            get {
                return ResourceManager.GetString("ApplyDwgViewTemplate", resourceCulture) ?? throw new System.NullReferenceException("Resource string ApplyDwgViewTemplate is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Назначить по шаблону.
        /// </summary>
        public static string AssignGraphicSymbolsByTemplate {
            get {
                return ResourceManager.GetString("AssignGraphicSymbolsByTemplate", resourceCulture) ?? throw new System.NullReferenceException("Resource string AssignGraphicSymbolsByTemplate is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Назначить по шаблону.
        /// </summary>
        public static string AssignLeadersByTemplate {
            get {
                return ResourceManager.GetString("AssignLeadersByTemplate", resourceCulture) ?? throw new System.NullReferenceException("Resource string AssignLeadersByTemplate is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не назначать по шаблону.
        /// </summary>
        public static string DoNotAssignGraphicSymbolsByTemplate {
            get {
                return ResourceManager.GetString("DoNotAssignGraphicSymbolsByTemplate", resourceCulture) ?? throw new System.NullReferenceException("Resource string DoNotAssignGraphicSymbolsByTemplate is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не назначать по шаблону.
        /// </summary>
        public static string DoNotAssignLeadersByTemplate {
            get {
                return ResourceManager.GetString("DoNotAssignLeadersByTemplate", resourceCulture) ?? throw new System.NullReferenceException("Resource string DoNotAssignLeadersByTemplate is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Назначить выноску и обозначения по шаблону.
        /// </summary>
        public static string AssignLeadersAndGraphicSymbolsByTemplate {
            get {
                return ResourceManager.GetString("AssignLeadersAndGraphicSymbolsByTemplate", resourceCulture) ?? throw new System.NullReferenceException("Resource string AssignLeadersAndGraphicSymbolsByTemplate is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не назначать выноску и обозначения по шаблону.
        /// </summary>
        public static string DoNotAssignLeadersAndGraphicSymbolsByTemplate {
            get {
                return ResourceManager.GetString("DoNotAssignLeadersAndGraphicSymbolsByTemplate", resourceCulture) ?? throw new System.NullReferenceException("Resource string DoNotAssignLeadersAndGraphicSymbolsByTemplate is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конвертация шаблонов выносок.
        /// </summary>
        public static string ConvertLeaderTemplates {
            get {
                return ResourceManager.GetString("ConvertLeaderTemplates", resourceCulture) ?? throw new System.NullReferenceException("Resource string ConvertLeaderTemplates is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Импорт объектов из внешнего репозитория.
        /// </summary>
        public static string ImportObjectsFromExternalRepository {
            get {
                return ResourceManager.GetString("ImportObjectsFromExternalRepository", resourceCulture) ?? throw new System.NullReferenceException("Resource string ImportObjectsFromExternalRepository is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Постоянное значение.
        /// </summary>
        public static string ConstantValue {
            get {
                return ResourceManager.GetString("ConstantValue", resourceCulture) ?? throw new System.NullReferenceException("Resource string ConstantValue is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Формула.
        /// </summary>
        public static string FormulaValue {
            get {
                return ResourceManager.GetString("FormulaValue", resourceCulture) ?? throw new System.NullReferenceException("Resource string FormulaValue is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Способ задания ссылочного значения.
        /// </summary>
        public static string ReferenceValueType {
            get {
                return ResourceManager.GetString("ReferenceValueType", resourceCulture) ?? throw new System.NullReferenceException("Resource string ReferenceValueType is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установка слоя для экземпляров и типов по категориям.
        /// </summary>
        public static string ResetInstancesLayer {
            get {
                return ResourceManager.GetString("ResetInstancesLayer", resourceCulture) ?? throw new System.NullReferenceException("Resource string ResetInstancesLayer is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на IfcGuid.
        /// </summary>
        public static string IfcGuid {
            get {
                return ResourceManager.GetString("IfcGuid", resourceCulture) ?? throw new System.NullReferenceException("Resource string IfcGuid is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Id для импортированного IFC проекта.
        /// </summary>
        public static string ImportedIfcProjectId {
            get {
                return ResourceManager.GetString("ImportedIfcProjectId", resourceCulture) ?? throw new System.NullReferenceException("Resource string ImportedIfcProjectId is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установка слоя для экземпляров по категориям.
        /// </summary>
        public static string SetInstancesLayer {
            get {
                return ResourceManager.GetString("SetInstancesLayer", resourceCulture) ?? throw new System.NullReferenceException("Resource string SetInstancesLayer is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение модели из IFC.
        /// </summary>
        public static string UpdatingModelFromIFC {
            get {
                return ResourceManager.GetString("UpdatingModelFromIFC", resourceCulture) ?? throw new System.NullReferenceException("Resource string UpdatingModelFromIFC is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Маска передачи в IFC.
        /// </summary>
        public static string IfcMappingExportMaskDependency {
            get {
                return ResourceManager.GetString("IfcMappingExportMaskDependency", resourceCulture) ?? throw new System.NullReferenceException("Resource string IfcMappingExportMaskDependency is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Маска переноса из IFC.
        /// </summary>
        public static string IfcMappingImportMaskDependency {
            get {
                return ResourceManager.GetString("IfcMappingImportMaskDependency", resourceCulture) ?? throw new System.NullReferenceException("Resource string IfcMappingImportMaskDependency is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Маска переноса в/из IFC.
        /// </summary>
        public static string IfcMappingMask {
            get {
                return ResourceManager.GetString("IfcMappingMask", resourceCulture) ?? throw new System.NullReferenceException("Resource string IfcMappingMask is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на IfcObject.
        /// </summary>
        public static string IfcObjectClass {
            get {
                return ResourceManager.GetString("IfcObjectClass", resourceCulture) ?? throw new System.NullReferenceException("Resource string IfcObjectClass is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Наименование свойства в IFC.
        /// </summary>
        public static string IfcPropertyName {
            get {
                return ResourceManager.GetString("IfcPropertyName", resourceCulture) ?? throw new System.NullReferenceException("Resource string IfcPropertyName is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Версия IFC.
        /// </summary>
        public static string IfcVersion {
            get {
                return ResourceManager.GetString("IfcVersion", resourceCulture) ?? throw new System.NullReferenceException("Resource string IfcVersion is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Версия IFC не поддерживается.
        /// </summary>
        public static string IfcVersionUnsupported {
            get {
                return ResourceManager.GetString("IfcVersionUnsupported", resourceCulture) ?? throw new System.NullReferenceException("Resource string IfcVersionUnsupported is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на IfcVersionIFC2X3.
        /// </summary>
        public static string IfcVersionIFC2X3 {
            get {
                return ResourceManager.GetString("IfcVersionIFC2X3", resourceCulture) ?? throw new System.NullReferenceException("Resource string IfcVersionIFC2X3 is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Версия IFC 4.
        /// </summary>
        public static string IfcVersionIFC4 {
            get {
                return ResourceManager.GetString("IfcVersionIFC4", resourceCulture) ?? throw new System.NullReferenceException("Resource string IfcVersionIFC4 is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Версия IFC 4x1.
        /// </summary>
        public static string IfcVersionIFC4X1 {
            get {
                return ResourceManager.GetString("IfcVersionIFC4X1", resourceCulture) ?? throw new System.NullReferenceException("Resource string IfcVersionIFC4X1 is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Условие отбора по свойству элемента соединения.
        /// </summary>
        public static string JointElementPropertyFilterCondition {
            get {
                return ResourceManager.GetString("JointElementPropertyFilterCondition", resourceCulture) ?? throw new System.NullReferenceException("Resource string JointElementPropertyFilterCondition is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновление профиля маски загрузки.
        /// </summary>
        public static string UpdatingIfcMappingProfile {
            get {
                return ResourceManager.GetString("UpdatingIfcMappingProfile", resourceCulture) ?? throw new System.NullReferenceException("Resource string UpdatingIfcMappingProfile is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление ссылки на таблицу.
        /// </summary>
        public static string AddingTableReference {
            get {
                return ResourceManager.GetString("AddingTableReference", resourceCulture) ?? throw new System.NullReferenceException("Resource string AddingTableReference is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление точки в привязку отсечения вида.
        /// </summary>
        public static string AddingPointToViewClipReference {
            get {
                return ResourceManager.GetString("AddingPointToViewClipReference", resourceCulture) ?? throw new System.NullReferenceException("Resource string AddingPointToViewClipReference is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление точки из привязки отсечения вида.
        /// </summary>
        public static string RemovingPointFromViewClipReference {
            get {
                return ResourceManager.GetString("RemovingPointFromViewClipReference", resourceCulture) ?? throw new System.NullReferenceException("Resource string RemovingPointFromViewClipReference is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление документа проекта.
        /// </summary>
        public static string AddingDocumentationSheet {
            get {
                return ResourceManager.GetString("AddingDocumentationSheet", resourceCulture) ?? throw new System.NullReferenceException("Resource string AddingDocumentationSheet is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление структурных элементов дизайна проекта.
        /// </summary>
        public static string AddingDocumentationSet {
            get {
                return ResourceManager.GetString("AddingDocumentationSet", resourceCulture) ?? throw new System.NullReferenceException("Resource string AddingDocumentationSet is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление дизайна проекта.
        /// </summary>
        public static string AddingDocumentationProject {
            get {
                return ResourceManager.GetString("AddingDocumentationProject", resourceCulture) ?? throw new System.NullReferenceException("Resource string AddingDocumentationProject is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Содание ссылочного документа.
        /// </summary>
        public static string AddingReferenceDocument {
            get {
                return ResourceManager.GetString("AddingReferenceDocument", resourceCulture) ?? throw new System.NullReferenceException("Resource string AddingReferenceDocument is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Содание копии ссылочного документа.
        /// </summary>
        public static string AddingReferenceDocumentCopy {
            get {
                return ResourceManager.GetString("AddingReferenceDocumentCopy", resourceCulture) ?? throw new System.NullReferenceException("Resource string AddingReferenceDocumentCopy is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление ссылочного документа.
        /// </summary>
        public static string RemovingReferenceDocument {
            get {
                return ResourceManager.GetString("RemovingReferenceDocument", resourceCulture) ?? throw new System.NullReferenceException("Resource string RemovingReferenceDocument is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установка шаблона таблицы.
        /// </summary>
        public static string SettingTableTemplate {
            get {
                return ResourceManager.GetString("SettingTableTemplate", resourceCulture) ?? throw new System.NullReferenceException("Resource string SettingTableTemplate is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Tablefontpitch.
        /// </summary>
        public static string TableFontPitch {
            get {
                return ResourceManager.GetString("TableFontPitch", resourceCulture) ?? throw new System.NullReferenceException("Resource string TableFontPitch is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаг шрифта по умолчанию.
        /// </summary>
        public static string TableFontPitchDefault {
            get {
                return ResourceManager.GetString("TableFontPitchDefault", resourceCulture) ?? throw new System.NullReferenceException("Resource string TableFontPitchDefault is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаг фиксированного шрифта.
        /// </summary>
        public static string TableFontPitchFixed {
            get {
                return ResourceManager.GetString("TableFontPitchFixed", resourceCulture) ?? throw new System.NullReferenceException("Resource string TableFontPitchFixed is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаг переменного шрифта.
        /// </summary>
        public static string TableFontPitchVariable {
            get {
                return ResourceManager.GetString("TableFontPitchVariable", resourceCulture) ?? throw new System.NullReferenceException("Resource string TableFontPitchVariable is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Tablefontfamily.
        /// </summary>
        public static string TableFontFamily {
            get {
                return ResourceManager.GetString("TableFontFamily", resourceCulture) ?? throw new System.NullReferenceException("Resource string TableFontFamily is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Семейство шрифтов DontCare.
        /// </summary>
        public static string TableFontFamilyDontCare {
            get {
                return ResourceManager.GetString("TableFontFamilyDontCare", resourceCulture) ?? throw new System.NullReferenceException("Resource string TableFontFamilyDontCare is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Семейство шрифтов Roman.
        /// </summary>
        public static string TableFontFamilyRoman {
            get {
                return ResourceManager.GetString("TableFontFamilyRoman", resourceCulture) ?? throw new System.NullReferenceException("Resource string TableFontFamilyRoman is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Семейство шрифтов Swiss.
        /// </summary>
        public static string TableFontFamilySwiss {
            get {
                return ResourceManager.GetString("TableFontFamilySwiss", resourceCulture) ?? throw new System.NullReferenceException("Resource string TableFontFamilySwiss is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Семейство шрифтов Modern.
        /// </summary>
        public static string TableFontFamilyModern {
            get {
                return ResourceManager.GetString("TableFontFamilyModern", resourceCulture) ?? throw new System.NullReferenceException("Resource string TableFontFamilyModern is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Семейство шрифтов Script.
        /// </summary>
        public static string TableFontFamilyScript {
            get {
                return ResourceManager.GetString("TableFontFamilyScript", resourceCulture) ?? throw new System.NullReferenceException("Resource string TableFontFamilyScript is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Семейство шрифтов Decorative.
        /// </summary>
        public static string TableFontFamilyDecorative {
            get {
                return ResourceManager.GetString("TableFontFamilyDecorative", resourceCulture) ?? throw new System.NullReferenceException("Resource string TableFontFamilyDecorative is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Стиль ячейки.
        /// </summary>
        public static string TableCellStyle {
            get {
                return ResourceManager.GetString("TableCellStyle", resourceCulture) ?? throw new System.NullReferenceException("Resource string TableCellStyle is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Переопределение стиля ячейки.
        /// </summary>
        public static string TableCellStyleOverride {
            get {
                return ResourceManager.GetString("TableCellStyleOverride", resourceCulture) ?? throw new System.NullReferenceException("Resource string TableCellStyleOverride is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перемещение вида проекта.
        /// </summary>
        public static string MovingDocumentationSetView {
            get {
                return ResourceManager.GetString("MovingDocumentationSetView", resourceCulture) ?? throw new System.NullReferenceException("Resource string MovingDocumentationSetView is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание конструкции.
        /// </summary>
        public static string CreateConstruction {
            get {
                return ResourceManager.GetString("CreateConstruction", resourceCulture) ?? throw new System.NullReferenceException("Resource string CreateConstruction is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Вставка корневой конструкции.
        /// </summary>
        public static string InsertRootConstruction {
            get {
                return ResourceManager.GetString("InsertRootConstruction", resourceCulture) ?? throw new System.NullReferenceException("Resource string InsertRootConstruction is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Вставка конструкции в состав конструкции.
        /// </summary>
        public static string InsertConstructionAsStructureChild {
            get {
                return ResourceManager.GetString("InsertConstructionAsStructureChild", resourceCulture) ?? throw new System.NullReferenceException("Resource string InsertConstructionAsStructureChild is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление экземпляров продуктов из IFC.
        /// </summary>
        public static string CreateProductForIfcModelCommandHandler {
            get {
                return ResourceManager.GetString("CreateProductForIfcModelCommandHandler", resourceCulture) ?? throw new System.NullReferenceException("Resource string CreateProductForIfcModelCommandHandler is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Привязка объектов к конструкции.
        /// </summary>
        public static string BindObjectsToConstruction {
            get {
                return ResourceManager.GetString("BindObjectsToConstruction", resourceCulture) ?? throw new System.NullReferenceException("Resource string BindObjectsToConstruction is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение привязки объектов к конструкции.
        /// </summary>
        public static string ChangeConstructionBindings {
            get {
                return ResourceManager.GetString("ChangeConstructionBindings", resourceCulture) ?? throw new System.NullReferenceException("Resource string ChangeConstructionBindings is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Отвязка объектов от конструкции.
        /// </summary>
        public static string UnbindObjectFromConstruction {
            get {
                return ResourceManager.GetString("UnbindObjectFromConstruction", resourceCulture) ?? throw new System.NullReferenceException("Resource string UnbindObjectFromConstruction is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение профиля сопоставления IFC.
        /// </summary>
        public static string UpdateIfcMappingProfile {
            get {
                return ResourceManager.GetString("UpdateIfcMappingProfile", resourceCulture) ?? throw new System.NullReferenceException("Resource string UpdateIfcMappingProfile is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Сопоставление объекта с конструкцией.
        /// </summary>
        public static string MapToHostConstruction {
            get {
                return ResourceManager.GetString("MapToHostConstruction", resourceCulture) ?? throw new System.NullReferenceException("Resource string MapToHostConstruction is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Исправление сопоставлений объектов с конструкциями.
        /// </summary>
        public static string FixConstructionMappings {
            get {
                return ResourceManager.GetString("FixConstructionMappings", resourceCulture) ?? throw new System.NullReferenceException("Resource string FixConstructionMappings is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновление продуктов из модели IFC.
        /// </summary>
        public static string FillProductPropertyFromIfcModelCommand {
            get {
                return ResourceManager.GetString("FillProductPropertyFromIfcModelCommand", resourceCulture) ?? throw new System.NullReferenceException("Resource string FillProductPropertyFromIfcModelCommand is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Сброс свойств семейств по шаблону.
        /// </summary>
        public static string FamilyPropertiesByTemplateReset {
            get {
                return ResourceManager.GetString("FamilyPropertiesByTemplateReset", resourceCulture) ?? throw new System.NullReferenceException("Resource string FamilyPropertiesByTemplateReset is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Размещение таблицы в штампе.
        /// </summary>
        public static string PlaceTableInStamp {
            get {
                return ResourceManager.GetString("PlaceTableInStamp", resourceCulture) ?? throw new System.NullReferenceException("Resource string PlaceTableInStamp is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Вставка ведомости документации.
        /// </summary>
        public static string InsertDocumentationRegisterTransaction {
            get {
                return ResourceManager.GetString("InsertDocumentationRegisterTransaction", resourceCulture) ?? throw new System.NullReferenceException("Resource string InsertDocumentationRegisterTransaction is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Раскладка таблиц в штампах.
        /// </summary>
        public static string SetLayouts {
            get {
                return ResourceManager.GetString("SetLayouts", resourceCulture) ?? throw new System.NullReferenceException("Resource string SetLayouts is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновление состояния параметрической графики.
        /// </summary>
        public static string UpdateParametricGraphicState {
            get {
                return ResourceManager.GetString("UpdateParametricGraphicState", resourceCulture) ?? throw new System.NullReferenceException("Resource string UpdateParametricGraphicState is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Размещение оси трассы.
        /// </summary>
        public static string PlacingNewTraceAxis {
            get {
                return ResourceManager.GetString("PlacingNewTraceAxis", resourceCulture) ?? throw new System.NullReferenceException("Resource string PlacingNewTraceAxis is null");
            }
        }
    }
}
