namespace Eldeza.ValueObjectsFormat.Resources {
    using System;
    using System.Collections.Generic;
    using Prisarix.Common;
    using Prisarix.Common.StringFormatUtils;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, отредактируйте файл ресурсов ResGen, а затем перезапустите ResGen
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
        ///   Возврат кэшированного экземпляра ResourceManager, использованного этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.ValueObjectsFormat.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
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
        ///   Ищет локализованную строку, похожую на А.
        /// </summary>
        public static string Ampere {
            get {
                return ResourceManager.GetString("Ampere", resourceCulture) ?? throw new NullReferenceException(
                    @"Resource string Ampere is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на $$BoundingBox_massege_addition##maxPoint={maxPoint},minPoint={minPoint}.
        /// </summary>
        public static string BoundingBox(object maxPoint, object minPoint) {
            Guard.ThrowIf.Argument.IsNull(maxPoint);
            Guard.ThrowIf.Argument.IsNull(minPoint);

            string raw = ResourceManager.GetString("BoundingBox", resourceCulture) ?? throw new NullReferenceException(
                    @"Resource string BoundingBox is null");
            var argsMapping = new Dictionary<string, int>{
                ["maxPoint"] = 0,
                ["minPoint"] = 1,
            };

            return string.Format(StringFormatUtils.ReplaceNamedArgumentsByDigits(raw, argsMapping), maxPoint, minPoint);
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на кд/м2.
        /// </summary>
        public static string CandelaPerSquareMeter {
            get {
                return ResourceManager.GetString("CandelaPerSquareMeter", resourceCulture) ?? throw new NullReferenceException(
                    @"Resource string CandelaPerSquareMeter is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на $$ColorValue_massege_addition##R=({r},string 231),G=({g},string 231),B=({b},string 231),A=({a},string 231),
        ///$$ColorValue_massege_addition##isByLayer=({isByLayer},string 231).
        /// </summary>
        public static string ColorValue(object a, object b, object g, object isByLayer, object r) {
            Guard.ThrowIf.Argument.IsNull(a);
            Guard.ThrowIf.Argument.IsNull(b);
            Guard.ThrowIf.Argument.IsNull(g);
            Guard.ThrowIf.Argument.IsNull(isByLayer);
            Guard.ThrowIf.Argument.IsNull(r);

            string raw = ResourceManager.GetString("ColorValue", resourceCulture) ?? throw new NullReferenceException(
                    @"Resource string ColorValue is null");
            var argsMapping = new Dictionary<string, int>{
                ["a"] = 0,
                ["b"] = 1,
                ["g"] = 2,
                ["isByLayer"] = 3,
                ["r"] = 4,
            };

            return string.Format(StringFormatUtils.ReplaceNamedArgumentsByDigits(raw, argsMapping), a, b, g, isByLayer, r);
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на усл. ед..
        /// </summary>
        public static string ConventionalUnits {
            get {
                return ResourceManager.GetString("ConventionalUnits", resourceCulture) ?? throw new NullReferenceException(
                    @"Resource string ConventionalUnits is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на м3/ч.
        /// </summary>
        public static string CubicMeterPerHour {
            get {
                return ResourceManager.GetString("CubicMeterPerHour", resourceCulture) ?? throw new NullReferenceException(
                    @"Resource string CubicMeterPerHour is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на кг.
        /// </summary>
        public static string Kg {
            get {
                return ResourceManager.GetString("Kg", resourceCulture) ?? throw new NullReferenceException(
                    @"Resource string Kg is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на кг/м.
        /// </summary>
        public static string KilogramPerMeter {
            get {
                return ResourceManager.GetString("KilogramPerMeter", resourceCulture) ?? throw new NullReferenceException(
                    @"Resource string KilogramPerMeter is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на лм.
        /// </summary>
        public static string Lumen {
            get {
                return ResourceManager.GetString("Lumen", resourceCulture) ?? throw new NullReferenceException(
                    @"Resource string Lumen is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на м/с.
        /// </summary>
        public static string MeterPerSecond {
            get {
                return ResourceManager.GetString("MeterPerSecond", resourceCulture) ?? throw new NullReferenceException(
                    @"Resource string MeterPerSecond is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на мм.
        /// </summary>
        public static string Mm {
            get {
                return ResourceManager.GetString("Mm", resourceCulture) ?? throw new NullReferenceException(
                    @"Resource string Mm is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на мес..
        /// </summary>
        public static string Month {
            get {
                return ResourceManager.GetString("Month", resourceCulture) ?? throw new NullReferenceException(
                    @"Resource string Month is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет.
        /// </summary>
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture) ?? throw new NullReferenceException(
                    @"Resource string No is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ом.
        /// </summary>
        public static string Ohm {
            get {
                return ResourceManager.GetString("Ohm", resourceCulture) ?? throw new NullReferenceException(
                    @"Resource string Ohm is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ом/м.
        /// </summary>
        public static string OhmPerMeter {
            get {
                return ResourceManager.GetString("OhmPerMeter", resourceCulture) ?? throw new NullReferenceException(
                    @"Resource string OhmPerMeter is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Па.
        /// </summary>
        public static string Pa {
            get {
                return ResourceManager.GetString("Pa", resourceCulture) ?? throw new NullReferenceException(
                    @"Resource string Pa is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на $$Position2DCoordinates_massege_addition##X={xCoordinate} {unit},Y={yCoordinate} {unit}.
        /// </summary>
        public static string Position2DCoordinates(object unit, object xCoordinate, object yCoordinate) {
            Guard.ThrowIf.Argument.IsNull(unit);
            Guard.ThrowIf.Argument.IsNull(xCoordinate);
            Guard.ThrowIf.Argument.IsNull(yCoordinate);

            string raw = ResourceManager.GetString("Position2DCoordinates", resourceCulture) ?? throw new NullReferenceException(
                    @"Resource string Position2DCoordinates is null");
            var argsMapping = new Dictionary<string, int>{
                ["unit"] = 0,
                ["xCoordinate"] = 1,
                ["yCoordinate"] = 2,
            };

            return string.Format(StringFormatUtils.ReplaceNamedArgumentsByDigits(raw, argsMapping), unit, xCoordinate, yCoordinate);
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на $$Position3DCoordinates_massege_addition##X={xCoordinate} {unit},Y={yCoordinate} {unit},Z={zCoordinate} {unit}.
        /// </summary>
        public static string Position3DCoordinates(object unit, object xCoordinate, object yCoordinate, object zCoordinate) {
            Guard.ThrowIf.Argument.IsNull(unit);
            Guard.ThrowIf.Argument.IsNull(xCoordinate);
            Guard.ThrowIf.Argument.IsNull(yCoordinate);
            Guard.ThrowIf.Argument.IsNull(zCoordinate);

            string raw = ResourceManager.GetString("Position3DCoordinates", resourceCulture) ?? throw new NullReferenceException(
                    @"Resource string Position3DCoordinates is null");
            var argsMapping = new Dictionary<string, int>{
                ["unit"] = 0,
                ["xCoordinate"] = 1,
                ["yCoordinate"] = 2,
                ["zCoordinate"] = 3,
            };

            return string.Format(StringFormatUtils.ReplaceNamedArgumentsByDigits(raw, argsMapping), unit, xCoordinate, yCoordinate, zCoordinate);
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на сек..
        /// </summary>
        public static string Second {
            get {
                return ResourceManager.GetString("Second", resourceCulture) ?? throw new NullReferenceException(
                    @"Resource string Second is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на $$SpeedPressurePairValue_massege_addition##PressureValue={pressure}##PressureUnit={pressureUnit}##SpeedValue={speed}##SpeedUnit={speedUnit}.
        /// </summary>
        public static string SpeedPressurePairValue(object pressure, object pressureUnit, object speed, object speedUnit) {
            Guard.ThrowIf.Argument.IsNull(pressure);
            Guard.ThrowIf.Argument.IsNull(pressureUnit);
            Guard.ThrowIf.Argument.IsNull(speed);
            Guard.ThrowIf.Argument.IsNull(speedUnit);

            string raw = ResourceManager.GetString("SpeedPressurePairValue", resourceCulture) ?? throw new NullReferenceException(
                    @"Resource string SpeedPressurePairValue is null");
            var argsMapping = new Dictionary<string, int>{
                ["pressure"] = 0,
                ["pressureUnit"] = 1,
                ["speed"] = 2,
                ["speedUnit"] = 3,
            };

            return string.Format(StringFormatUtils.ReplaceNamedArgumentsByDigits(raw, argsMapping), pressure, pressureUnit, speed, speedUnit);
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на м2.
        /// </summary>
        public static string SquareMeter {
            get {
                return ResourceManager.GetString("SquareMeter", resourceCulture) ?? throw new NullReferenceException(
                    @"Resource string SquareMeter is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на $$Transformation_massege_addition##Position=({Position}).
        ///$$Transformation_massege_addition##Rotation=({xRotation},{yRotation},{zRotation}).
        /// </summary>
        public static string Transformation(object Position, object xRotation, object yRotation, object zRotation) {
            Guard.ThrowIf.Argument.IsNull(Position);
            Guard.ThrowIf.Argument.IsNull(xRotation);
            Guard.ThrowIf.Argument.IsNull(yRotation);
            Guard.ThrowIf.Argument.IsNull(zRotation);

            string raw = ResourceManager.GetString("Transformation", resourceCulture) ?? throw new NullReferenceException(
                    @"Resource string Transformation is null");
            var argsMapping = new Dictionary<string, int>{
                ["Position"] = 0,
                ["xRotation"] = 1,
                ["yRotation"] = 2,
                ["zRotation"] = 3,
            };

            return string.Format(StringFormatUtils.ReplaceNamedArgumentsByDigits(raw, argsMapping), Position, xRotation, yRotation, zRotation);
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на $$Vector3Values_massege_addition##X={x},Y={y},Z={z}.
        /// </summary>
        public static string Vector3Values(object x, object y, object z) {
            Guard.ThrowIf.Argument.IsNull(x);
            Guard.ThrowIf.Argument.IsNull(y);
            Guard.ThrowIf.Argument.IsNull(z);

            string raw = ResourceManager.GetString("Vector3Values", resourceCulture) ?? throw new NullReferenceException(
                    @"Resource string Vector3Values is null");
            var argsMapping = new Dictionary<string, int>{
                ["x"] = 0,
                ["y"] = 1,
                ["z"] = 2,
            };

            return string.Format(StringFormatUtils.ReplaceNamedArgumentsByDigits(raw, argsMapping), x, y, z);
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Карта убывающих цветов.
        /// </summary>
        public static string VelocityColorTable {
            get {
                return ResourceManager.GetString("VelocityColorTable", resourceCulture) ?? throw new NullReferenceException(
                    @"Resource string VelocityColorTable is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на В.
        /// </summary>
        public static string Volt {
            get {
                return ResourceManager.GetString("Volt", resourceCulture) ?? throw new NullReferenceException(
                    @"Resource string Volt is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на $$VolumetricFlowPressurePairValue_massege_addition##PressureValue={pressure}##PressureUnit={pressureUnit}##VolumetricFlowValue={volumetricFlow}##VolumetricFlowUnit={volumetricFlowUnit}.
        /// </summary>
        public static string VolumetricFlowPressurePairValue(object pressure, object pressureUnit, object volumetricFlow, object volumetricFlowUnit) {
            Guard.ThrowIf.Argument.IsNull(pressure);
            Guard.ThrowIf.Argument.IsNull(pressureUnit);
            Guard.ThrowIf.Argument.IsNull(volumetricFlow);
            Guard.ThrowIf.Argument.IsNull(volumetricFlowUnit);

            string raw = ResourceManager.GetString("VolumetricFlowPressurePairValue", resourceCulture) ?? throw new NullReferenceException(
                    @"Resource string VolumetricFlowPressurePairValue is null");
            var argsMapping = new Dictionary<string, int>{
                ["pressure"] = 0,
                ["pressureUnit"] = 1,
                ["volumetricFlow"] = 2,
                ["volumetricFlowUnit"] = 3,
            };

            return string.Format(StringFormatUtils.ReplaceNamedArgumentsByDigits(raw, argsMapping), pressure, pressureUnit, volumetricFlow, volumetricFlowUnit);
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Вт.
        /// </summary>
        public static string Watt {
            get {
                return ResourceManager.GetString("Watt", resourceCulture) ?? throw new NullReferenceException(
                    @"Resource string Watt is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Да.
        /// </summary>
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture) ?? throw new NullReferenceException(
                    @"Resource string Yes is null");
            }
        }
    }
}
