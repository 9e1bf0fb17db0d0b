namespace Eldeza.Editor.Basic.Events.Resources {
    using System;
    using Prisarix.Common.Guard;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.Editor.Basic.Events.Resources.Strings", typeof(Strings).Assembly);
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
        
        public static string AddConnectionPointCommand {
            get {
                string value = ResourceManager.GetString("AddConnectionPointCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string AddConnectionPointCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string AddDwgViewToProductCommand {
            get {
                string value = ResourceManager.GetString("AddDwgViewToProductCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string AddDwgViewToProductCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string AddFamilyCommand {
            get {
                string value = ResourceManager.GetString("AddFamilyCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string AddFamilyCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string AddGripPointCommand {
            get {
                string value = ResourceManager.GetString("AddGripPointCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string AddGripPointCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string AddMeshesCommand {
            get {
                string value = ResourceManager.GetString("AddMeshesCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string AddMeshesCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string ReplaceGraphicsCommand {
            get {
                string value = ResourceManager.GetString("ReplaceGraphicsCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string ReplaceGraphicsCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string CompressAllGraphicsCommand {
            get {
                string value = ResourceManager.GetString("CompressAllGraphicsCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string CompressAllGraphicsCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string UpdateProductInstancesFromIfcCommand {
            get {
                string value = ResourceManager.GetString("UpdateProductInstancesFromIfcCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string UpdateProductInstancesFromIfcCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string AddSpecificationViewCommand {
            get {
                string value = ResourceManager.GetString("AddSpecificationViewCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string AddSpecificationViewCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string AddTableViewCommand {
            get {
                string value = ResourceManager.GetString("AddTableViewCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string AddTableViewCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string AddSphereCommand {
            get {
                string value = ResourceManager.GetString("AddSphereCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string AddSphereCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string AddSquareCommand {
            get {
                string value = ResourceManager.GetString("AddSquareCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string AddSquareCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string AddTestFieldCommand {
            get {
                string value = ResourceManager.GetString("AddTestFieldCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string AddTestFieldCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string CloneObjectsCommand {
            get {
                string value = ResourceManager.GetString("CloneObjectsCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string CloneObjectsCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string CreateProductCommand {
            get {
                string value = ResourceManager.GetString("CreateProductCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string CreateProductCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string EraseObjectsCommand {
            get {
                string value = ResourceManager.GetString("EraseObjectsCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string EraseObjectsCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string GetOrAddDwgViewToProductCommand {
            get {
                string value = ResourceManager.GetString("GetOrAddDwgViewToProductCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string GetOrAddDwgViewToProductCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string GetProductDwgViewTypeCommand {
            get {
                string value = ResourceManager.GetString("GetProductDwgViewTypeCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string GetProductDwgViewTypeCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string GetProductIdCommand {
            get {
                string value = ResourceManager.GetString("GetProductIdCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string GetProductIdCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string GetProductsFromImportedProjectCommand {
            get {
                string value = ResourceManager.GetString("GetProductsFromImportedProjectCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string GetProductsFromImportedProjectCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string GetSpecificationViewDataCommand {
            get {
                string value = ResourceManager.GetString("GetSpecificationViewDataCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string GetSpecificationViewDataCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string ImportComponentsToProjectCommand {
            get {
                string value = ResourceManager.GetString("ImportComponentsToProjectCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string ImportComponentsToProjectCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string ExportComponentToProjectCommand {
            get {
                string value = ResourceManager.GetString("ExportComponentToProjectCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string ExportComponentToProjectCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string DeleteRepositoryFromFileSystemCommand {
            get {
                string value = ResourceManager.GetString("DeleteRepositoryFromFileSystemCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string DeleteRepositoryFromFileSystemCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string InsertProductInstanceCommand {
            get {
                string value = ResourceManager.GetString("InsertProductInstanceCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string InsertProductInstanceCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string InsertViewClipReferenceCommand {
            get {
                string value = ResourceManager.GetString("InsertViewClipReferenceCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string InsertViewClipReferenceCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string AddPointToViewClipReferenceCommand {
            get {
                string value = ResourceManager.GetString("AddPointToViewClipReferenceCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string AddPointToViewClipReferenceCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string RemovePointFromViewClipReferenceCommand {
            get {
                string value = ResourceManager.GetString("RemovePointFromViewClipReferenceCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string RemovePointFromViewClipReferenceCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string InsertTableReferenceCommand {
            get {
                string value = ResourceManager.GetString("InsertTableReferenceCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string InsertTableReferenceCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string SetTableTemplateCommand {
            get {
                string value = ResourceManager.GetString("SetTableTemplateCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string SetTableTemplateCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string SetStampTableTemplateCommand {
            get {
                string value = ResourceManager.GetString("SetStampTableTemplateCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string SetStampTableTemplateCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string InsertDocumentationRegisterCommand {
            get {
                string value = ResourceManager.GetString("InsertDocumentationRegisterCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string InsertDocumentationRegisterCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string GetTableTemplateCommand {
            get {
                string value = ResourceManager.GetString("GetTableTemplateCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string GetTableTemplateCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string IsProductDwgViewCommand {
            get {
                string value = ResourceManager.GetString("IsProductDwgViewCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string IsProductDwgViewCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string IsProductSpaceDwg3DViewCommand {
            get {
                string value = ResourceManager.GetString("IsProductSpaceDwg3DViewCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string IsProductSpaceDwg3DViewCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string MakeProductInstanceTransparentCommand {
            get {
                string value = ResourceManager.GetString("MakeProductInstanceTransparentCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string MakeProductInstanceTransparentCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string MoveObjectsCommand {
            get {
                string value = ResourceManager.GetString("MoveObjectsCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string MoveObjectsCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string MoveLeadersCommand {
            get {
                string value = ResourceManager.GetString("MoveLeadersCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string MoveLeadersCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string ObjectGripMoveCommand {
            get {
                string value = ResourceManager.GetString("ObjectGripMoveCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string ObjectGripMoveCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string RedoCommand {
            get {
                string value = ResourceManager.GetString("RedoCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string RedoCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string RefreshDrawingViewCommand {
            get {
                string value = ResourceManager.GetString("RefreshDrawingViewCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string RefreshDrawingViewCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string RemoveFamilyCommand {
            get {
                string value = ResourceManager.GetString("RemoveFamilyCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string RemoveFamilyCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string RemoveDwgViewCommand {
            get {
                string value = ResourceManager.GetString("RemoveDwgViewCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string RemoveDwgViewCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string RemoveSpecificationViewCommand {
            get {
                string value = ResourceManager.GetString("RemoveSpecificationViewCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string RemoveSpecificationViewCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string RemoveTableViewCommand {
            get {
                string value = ResourceManager.GetString("RemoveTableViewCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string RemoveTableViewCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string RotateAroundConnectionPointCommand {
            get {
                string value = ResourceManager.GetString("RotateAroundConnectionPointCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string RotateAroundConnectionPointCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string SetDependentPropertyCommand {
            get {
                string value = ResourceManager.GetString("SetDependentPropertyCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string SetDependentPropertyCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string UndoCommand {
            get {
                string value = ResourceManager.GetString("UndoCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string UndoCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string ClearInstanceValueCommand {
            get {
                string value = ResourceManager.GetString("ClearInstanceValueCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string ClearInstanceValueCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string SetProductPropertiesOrderCommand {
            get {
                string value = ResourceManager.GetString("SetProductPropertiesOrderCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string SetProductPropertiesOrderCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string SetFormulaPropertyCommand {
            get {
                string value = ResourceManager.GetString("SetFormulaPropertyCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string SetFormulaPropertyCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string AddPropertyToCustomOptionCommand {
            get {
                string value = ResourceManager.GetString("AddPropertyToCustomOptionCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string AddPropertyToCustomOptionCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string CreateCustomOptionCommand {
            get {
                string value = ResourceManager.GetString("CreateCustomOptionCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string CreateCustomOptionCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string RemovePropertyFromCustomOptionCommand {
            get {
                string value = ResourceManager.GetString("RemovePropertyFromCustomOptionCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string RemovePropertyFromCustomOptionCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string UpdateCusomOptionInfoCommand {
            get {
                string value = ResourceManager.GetString("UpdateCusomOptionInfoCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string UpdateCusomOptionInfoCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string UpdatePropertyInCustomOptionCommand {
            get {
                string value = ResourceManager.GetString("UpdatePropertyInCustomOptionCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string UpdatePropertyInCustomOptionCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string AddLeader {
            get {
                string value = ResourceManager.GetString("AddLeader", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string AddLeader is null");
                }
                return ((string)(value));
            }
        }

        public static string AddGraphicSymbol {
            get {
                string value = ResourceManager.GetString("AddGraphicSymbol", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string AddGraphicSymbol is null");
                }
                return ((string)(value));
            }
        }

        public static string ChangeConnectionPointGeometryCommand {
            get {
                string value = ResourceManager.GetString("ChangeConnectionPointGeometryCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string ChangeConnectionPointGeometryCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string OpenOrCreate3DView {
            get {
                string value = ResourceManager.GetString("OpenOrCreate3DView", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string OpenOrCreate3DView is null");
                }
                return ((string)(value));
            }
        }

        public static string RemoveGraphicSymbol {
            get {
                string value = ResourceManager.GetString("RemoveGraphicSymbol", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string RemoveGraphicSymbol is null");
                }
                return ((string)(value));
            }
        }

        public static string EraseLeadersByTemplate {
            get {
                string value = ResourceManager.GetString("EraseLeadersByTemplate", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string EraseLeadersByTemplate is null");
                }
                return ((string)(value));
            }
        }

        public static string ExcludeProductInstanceFromApplyingLeadersByViewTemplate {
            get {
                string value = ResourceManager.GetString("ExcludeProductInstanceFromApplyingLeadersByViewTemplate", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string ExcludeProductInstanceFromApplyingLeadersByViewTemplate is null");
                }
                return ((string)(value));
            }
        }

        public static string ImportCustomOptionsToProjectCommand {
            get {
                string value = ResourceManager.GetString("ImportCustomOptionsToProjectCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string ImportCustomOptionsToProjectCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string GetCustomOptionsDescriptionsFromProjectCommand {
            get {
                string value = ResourceManager.GetString("GetCustomOptionsDescriptionsFromProjectCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string GetCustomOptionsDescriptionsFromProjectCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string ImportProgramOptionToProjectCommand {
            get {
                string value = ResourceManager.GetString("ImportProgramOptionToProjectCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string ImportProgramOptionToProjectCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string AddLeaderByLeaderTemplate {
            get {
                string value = ResourceManager.GetString("AddLeaderByLeaderTemplate", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string AddLeaderByLeaderTemplate is null");
                }
                return ((string)(value));
            }
        }

        public static string CreateLeaderTemplate {
            get {
                string value = ResourceManager.GetString("CreateLeaderTemplate", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string CreateLeaderTemplate is null");
                }
                return ((string)(value));
            }
        }

        public static string AddTraceGraphicSymbol {
            get {
                string value = ResourceManager.GetString("AddTraceGraphicSymbol", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string AddTraceGraphicSymbol is null");
                }
                return ((string)(value));
            }
        }

        public static string CreateProductFromTemplateCommand {
            get {
                string value = ResourceManager.GetString("CreateProductFromTemplateCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string CreateProductFromTemplateCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string CopyProductCommand {
            get {
                string value = ResourceManager.GetString("CopyProductCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string CopyProductCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string CopyViewCommand {
            get {
                string value = ResourceManager.GetString("CopyViewCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string CopyViewCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string ChangeInstanceProperty {
            get {
                string value = ResourceManager.GetString("ChangeInstanceProperty", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string ChangeInstanceProperty is null");
                }
                return ((string)(value));
            }
        }

        public static string ChangeColor {
            get {
                string value = ResourceManager.GetString("ChangeColor", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string ChangeColor is null");
                }
                return ((string)(value));
            }
        }

        public static string CannotAccessFamily {
            get {
                string value = ResourceManager.GetString("CannotAccessFamily", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string CannotAccessFamily is null");
                }
                return ((string)(value));
            }
        }

        public static string AddFamilyToProductFailed {
            get {
                string value = ResourceManager.GetString("AddFamilyToProductFailed", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string AddFamilyToProductFailed is null");
                }
                return ((string)(value));
            }
        }

        public static string ConvertConnectionPointsCommand {
            get {
                string value = ResourceManager.GetString("ConvertConnectionPointsCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string ConvertConnectionPointsCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string ReverseConnectionPointNormalCommand {
            get {
                string value = ResourceManager.GetString("ReverseConnectionPointNormalCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string ReverseConnectionPointNormalCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string RotateConnectionPointAroundNormalCommand {
            get {
                string value = ResourceManager.GetString("RotateConnectionPointAroundNormalCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string RotateConnectionPointAroundNormalCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string ConvertGraphicsCommand {
            get {
                string value = ResourceManager.GetString("ConvertGraphicsCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string ConvertGraphicsCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string DeprecateProductCommand {
            get {
                string value = ResourceManager.GetString("DeprecateProductCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string DeprecateProductCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string DeprecateProductWithItsInstancesCommand {
            get {
                string value = ResourceManager.GetString("DeprecateProductWithItsInstancesCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string DeprecateProductWithItsInstancesCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string TryImportComponentsToProjectWithoutReimportCommand {
            get {
                string value = ResourceManager.GetString("TryImportComponentsToProjectWithoutReimportCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string TryImportComponentsToProjectWithoutReimportCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string RestoreProductsCommand {
            get {
                string value = ResourceManager.GetString("RestoreProductsCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string RestoreProductsCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string CreateTableViewProfile {
            get {
                string value = ResourceManager.GetString("CreateTableViewProfile", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string CreateTableViewProfile is null");
                }
                return ((string)(value));
            }
        }

        public static string CreateJointElementsSelectionProfile {
            get {
                string value = ResourceManager.GetString("CreateJointElementsSelectionProfile", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string CreateJointElementsSelectionProfile is null");
                }
                return ((string)(value));
            }
        }

        public static string CheckForImportConflictsCommand {
            get {
                string value = ResourceManager.GetString("CheckForImportConflictsCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string CheckForImportConflictsCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string OpenExistingExternalRepositoryForReadCommand {
            get {
                string value = ResourceManager.GetString("OpenExistingExternalRepositoryForReadCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string OpenExistingExternalRepositoryForReadCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string CreateNewExternalRepositoryForReadWriteCommand {
            get {
                string value = ResourceManager.GetString("CreateNewExternalRepositoryForReadWriteCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string CreateNewExternalRepositoryForReadWriteCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string UpdateTableViewProfileCommand {
            get {
                string value = ResourceManager.GetString("UpdateTableViewProfileCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string UpdateTableViewProfileCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string BuildProjectionCommand {
            get {
                string value = ResourceManager.GetString("BuildProjectionCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string BuildProjectionCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string UpdateDwgViewTemplateCommand {
            get {
                string value = ResourceManager.GetString("UpdateDwgViewTemplateCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string UpdateDwgViewTemplateCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string CreateViewTemplate {
            get {
                string value = ResourceManager.GetString("CreateViewTemplate", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string CreateViewTemplate is null");
                }
                return ((string)(value));
            }
        }

        public static string AddDocumentationSetCommand {
            get {
                string value = ResourceManager.GetString("AddDocumentationSetCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string AddDocumentationSetCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string AddDocumentationSheetCommand {
            get {
                string value = ResourceManager.GetString("AddDocumentationSheetCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string AddDocumentationSheetCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string AddReferenceDocumentCommand {
            get {
                string value = ResourceManager.GetString("AddReferenceDocumentCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string AddReferenceDocumentCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string AddAttachedDocumentCommand {
            get {
                string value = ResourceManager.GetString("AddAttachedDocumentCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string AddAttachedDocumentCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string CopyReferenceDocumentCommand {
            get {
                string value = ResourceManager.GetString("CopyReferenceDocumentCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string CopyReferenceDocumentCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string RemoveReferenceDocumentCommand {
            get {
                string value = ResourceManager.GetString("RemoveReferenceDocumentCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string RemoveReferenceDocumentCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string MoveDocumentationSetViewCommand {
            get {
                string value = ResourceManager.GetString("MoveDocumentationSetViewCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string MoveDocumentationSetViewCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string PlaceStampCommand {
            get {
                string value = ResourceManager.GetString("PlaceStampCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string PlaceStampCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string PlaceTableInStampCommand {
            get {
                string value = ResourceManager.GetString("PlaceTableInStampCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string PlaceTableInStampCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string SetTableInStampLayoutsCommand {
            get {
                string value = ResourceManager.GetString("SetTableInStampLayoutsCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string SetTableInStampLayoutsCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string CreateDocumentationProjectCommand {
            get {
                string value = ResourceManager.GetString("CreateDocumentationProjectCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string CreateDocumentationProjectCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string CreateIfcMappingProfile {
            get {
                string value = ResourceManager.GetString("CreateIfcMappingProfile", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string CreateIfcMappingProfile is null");
                }
                return ((string)(value));
            }
        }

        public static string InsertGraphicalLayoutInstanceCommand {
            get {
                string value = ResourceManager.GetString("InsertGraphicalLayoutInstanceCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string InsertGraphicalLayoutInstanceCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string ViewIsAbsent {
            get {
                string value = ResourceManager.GetString("ViewIsAbsent", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string ViewIsAbsent is null");
                }
                return ((string)(value));
            }
        }

        public static string FailedToGetProduct {
            get {
                string value = ResourceManager.GetString("FailedToGetProduct", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string FailedToGetProduct is null");
                }
                return ((string)(value));
            }
        }

        public static string CannotAddViewToProduct {
            get {
                string value = ResourceManager.GetString("CannotAddViewToProduct", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string CannotAddViewToProduct is null");
                }
                return ((string)(value));
            }
        }

        public static string BindLeaderPositionToProductInstance {
            get {
                string value = ResourceManager.GetString("BindLeaderPositionToProductInstance", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string BindLeaderPositionToProductInstance is null");
                }
                return ((string)(value));
            }
        }

        public static string GetDwgViewTemplateCommand {
            get {
                string value = ResourceManager.GetString("GetDwgViewTemplateCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string GetDwgViewTemplateCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string GetFamilyFacadesDataCommand {
            get {
                string value = ResourceManager.GetString("GetFamilyFacadesDataCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string GetFamilyFacadesDataCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string ApplyDwgViewTemplateCommand {
            get {
                string value = ResourceManager.GetString("ApplyDwgViewTemplateCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string ApplyDwgViewTemplateCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string AssignGraphicSymbolsByTemplate {
            get {
                string value = ResourceManager.GetString("AssignGraphicSymbolsByTemplate", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string AssignGraphicSymbolsByTemplate is null");
                }
                return ((string)(value));
            }
        }

        public static string AssignLeadersByTemplate {
            get {
                string value = ResourceManager.GetString("AssignLeadersByTemplate", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string AssignLeadersByTemplate is null");
                }
                return ((string)(value));
            }
        }

        public static string GetDataForIndirectFormulaCommand {
            get {
                string value = ResourceManager.GetString("GetDataForIndirectFormulaCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string GetDataForIndirectFormulaCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string ImportObjectsFromExternalRepositoryCommand {
            get {
                string value = ResourceManager.GetString("ImportObjectsFromExternalRepositoryCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string ImportObjectsFromExternalRepositoryCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string ReplaceGraphicSymbol {
            get {
                string value = ResourceManager.GetString("ReplaceGraphicSymbol", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string ReplaceGraphicSymbol is null");
                }
                return ((string)(value));
            }
        }

        public static string ResizeGraphicSymbol {
            get {
                string value = ResourceManager.GetString("ResizeGraphicSymbol", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string ResizeGraphicSymbol is null");
                }
                return ((string)(value));
            }
        }

        public static string ResizeGraphicSymbolToMatchConnectionPoints(object checkSymbol) {
            Guard.ThrowIf.Argument.IsNull(checkSymbol, nameof(checkSymbol));
            
            string resourceFormat = ResourceManager.GetString("ResizeGraphicSymbolToMatchConnectionPoints", resourceCulture);
            if ((resourceFormat == null)) {
                throw new System.NullReferenceException("Resource string ResizeGraphicSymbolToMatchConnectionPoints is null");
            }
            global::System.Collections.Generic.Dictionary<string, int> ResourceKysFormatNameDict = new global::System.Collections.Generic.Dictionary<string, int>(){
                        {"checkSymbol", 0}
                    };
            return string.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, ResourceKysFormatNameDict), checkSymbol);

        }

        public static string ResizeGraphicSymbolToMatchObjectDimensions(object checkSymbol) {
            Guard.ThrowIf.Argument.IsNull(checkSymbol, nameof(checkSymbol));
            
            string resourceFormat = ResourceManager.GetString("ResizeGraphicSymbolToMatchObjectDimensions", resourceCulture);
            if ((resourceFormat == null)) {
                throw new System.NullReferenceException("Resource string ResizeGraphicSymbolToMatchObjectDimensions is null");
            }
            global::System.Collections.Generic.Dictionary<string, int> ResourceKysFormatNameDict = new global::System.Collections.Generic.Dictionary<string, int>(){
                        {"checkSymbol", 0}
                    };
            return string.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, ResourceKysFormatNameDict), checkSymbol);

        }

        public static string DoNotResizeGraphicSymbol(object checkSymbol) {
            Guard.ThrowIf.Argument.IsNull(checkSymbol, nameof(checkSymbol));
            
            string resourceFormat = ResourceManager.GetString("DoNotResizeGraphicSymbol", resourceCulture);
            if ((resourceFormat == null)) {
                throw new System.NullReferenceException("Resource string DoNotResizeGraphicSymbol is null");
            }
            global::System.Collections.Generic.Dictionary<string, int> ResourceKysFormatNameDict = new global::System.Collections.Generic.Dictionary<string, int>(){
                        {"checkSymbol", 0}
                    };
            return string.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, ResourceKysFormatNameDict), checkSymbol);

        }

        public static string ConvertLeaderTemplatesCommand {
            get {
                string value = ResourceManager.GetString("ConvertLeaderTemplatesCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string ConvertLeaderTemplatesCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string GetLeaderTemplatesWithMatchingProductInstances {
            get {
                string value = ResourceManager.GetString("GetLeaderTemplatesWithMatchingProductInstances", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string GetLeaderTemplatesWithMatchingProductInstances is null");
                }
                return ((string)(value));
            }
        }

        public static string OpenGraphicSymbolDwgFile {
            get {
                string value = ResourceManager.GetString("OpenGraphicSymbolDwgFile", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string OpenGraphicSymbolDwgFile is null");
                }
                return ((string)(value));
            }
        }

        public static string AddTraceAxis {
            get {
                string value = ResourceManager.GetString("AddTraceAxis", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string AddTraceAxis is null");
                }
                return ((string)(value));
            }
        }

        public static string ResetSettingsToTemplated {
            get {
                string value = ResourceManager.GetString("ResetSettingsToTemplated", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string ResetSettingsToTemplated is null");
                }
                return ((string)(value));
            }
        }

        public static string ResetPositionToTemplated {
            get {
                string value = ResourceManager.GetString("ResetPositionToTemplated", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string ResetPositionToTemplated is null");
                }
                return ((string)(value));
            }
        }

        public static string ResetOptionPropertiesToTemplated {
            get {
                string value = ResourceManager.GetString("ResetOptionPropertiesToTemplated", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string ResetOptionPropertiesToTemplated is null");
                }
                return ((string)(value));
            }
        }

        public static string ResetOptionPositionToTemplated {
            get {
                string value = ResourceManager.GetString("ResetOptionPositionToTemplated", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string ResetOptionPositionToTemplated is null");
                }
                return ((string)(value));
            }
        }

        public static string SetProductInstancesLayer {
            get {
                string value = ResourceManager.GetString("SetProductInstancesLayer", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string SetProductInstancesLayer is null");
                }
                return ((string)(value));
            }
        }

        public static string ResetProductInstancesLayer {
            get {
                string value = ResourceManager.GetString("ResetProductInstancesLayer", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string ResetProductInstancesLayer is null");
                }
                return ((string)(value));
            }
        }

        public static string GetActualFamilyFacadeDatasCommand {
            get {
                string value = ResourceManager.GetString("GetActualFamilyFacadeDatasCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string GetActualFamilyFacadeDatasCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string CreateProductFromIfcModelCommand {
            get {
                string value = ResourceManager.GetString("AddProductInstancesFromIfcCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string CreateProductFromIfcModelCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string GetInstancesByUserDefinedLayerCommand {
            get {
                string value = ResourceManager.GetString("GetInstancesByUserDefinedLayerCommand", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string GetInstancesByUserDefinedLayerCommand is null");
                }
                return ((string)(value));
            }
        }

        public static string UpdateAssignmentByViewTemplateSettings {
            get {
                string value = ResourceManager.GetString("UpdateAssignmentByViewTemplateSettings", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string UpdateAssignmentByViewTemplateSettings is null");
                }
                return ((string)(value));
            }
        }

        public static string CreateDocumentationRegisterTemplate {
            get {
                string value = ResourceManager.GetString("CreateDocumentationRegisterTemplate", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string CreateDocumentationRegisterTemplate is null");
                }
                return ((string)(value));
            }
        }

        public static string CreateStampTemplate {
            get {
                string value = ResourceManager.GetString("CreateStampTemplate", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string CreateStampTemplate is null");
                }
                return ((string)(value));
            }
        }
    }
}
