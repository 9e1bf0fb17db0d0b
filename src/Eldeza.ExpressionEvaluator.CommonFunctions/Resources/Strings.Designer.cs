namespace Eldeza.ExpressionEvaluator.CommonFunctions.Resources {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Strings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.ExpressionEvaluator.CommonFunctions.Resources.Strings", typeof(Strings).Assembly);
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
        
        public static string AbsDescription {
            get {
                string value = ResourceManager.GetString("AbsDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string AbsDescription is null");
                }
                return value;
            }
        }
        
        public static string AreaDescription {
            get {
                string value = ResourceManager.GetString("AreaDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string AreaDescription is null");
                }
                return value;
            }
        }
        
        public static string AxisLenghtDescription {
            get {
                string value = ResourceManager.GetString("AxisLenghtDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string AxisLenghtDescription is null");
                }
                return value;
            }
        }
        
        public static string BoundingBoxDescription(object maxPoint, object minPoint) {
            Guard.ThrowIf.Argument.IsNull(maxPoint);
            Guard.ThrowIf.Argument.IsNull(minPoint);
            string value = ResourceManager.GetString("BoundingBoxDescription", resourceCulture);
            if (value is null)
            {
                throw new System.NullReferenceException("Resource string BoundingBoxDescription is null");
            }
            var dict = new System.Collections.Generic.Dictionary<string, int>()
            {
                { "maxPoint", 0 },
                { "minPoint", 1 }
            };
            var args = Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(value, dict);
            return string.Format(args, maxPoint, minPoint);
        }
        
        public static string CalculateLevelElevationMarkDescription {
            get {
                string value = ResourceManager.GetString("CalculateLevelElevationMarkDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string CalculateLevelElevationMarkDescription is null");
                }
                return value;
            }
        }
        
        public static string CeilDescription {
            get {
                string value = ResourceManager.GetString("CeilDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string CeilDescription is null");
                }
                return value;
            }
        }
        
        public static string Collection {
            get {
                string value = ResourceManager.GetString("Collection", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string Collection is null");
                }
                return value;
            }
        }
        
        public static string CollectionToStringFunction(object additionalParameters) {
            Guard.ThrowIf.Argument.IsNull(additionalParameters);
            string value = ResourceManager.GetString("CollectionToStringFunction", resourceCulture);
            if (value is null)
            {
                throw new System.NullReferenceException("Resource string CollectionToStringFunction is null");
            }
            var dict = new System.Collections.Generic.Dictionary<string, int>()
            {
                { "additionalParameters", 0 }
            };
            var args = Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(value, dict);
            return string.Format(args, additionalParameters);
        }
        
        public static string ColorDescription(object a, object b, object byLayer, object g, object r) {
            Guard.ThrowIf.Argument.IsNull(a);
            Guard.ThrowIf.Argument.IsNull(b);
            Guard.ThrowIf.Argument.IsNull(byLayer);
            Guard.ThrowIf.Argument.IsNull(g);
            Guard.ThrowIf.Argument.IsNull(r);
            string value = ResourceManager.GetString("ColorDescription", resourceCulture);
            if (value is null)
            {
                throw new System.NullReferenceException("Resource string ColorDescription is null");
            }
            var dict = new System.Collections.Generic.Dictionary<string, int>()
            {
                { "a", 0 },
                { "b", 1 },
                { "byLayer", 2 },
                { "g", 3 },
                { "r", 4 }
            };
            var args = Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(value, dict);
            return string.Format(args, a, b, byLayer, g, r);
        }
        
        public static string DegreeDescription {
            get {
                string value = ResourceManager.GetString("DegreeDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string DegreeDescription is null");
                }
                return value;
            }
        }
        
        public static string DoubleParseDescription {
            get {
                string value = ResourceManager.GetString("DoubleParseDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string DoubleParseDescription is null");
                }
                return value;
            }
        }
        
        public static string EnumCollectionToStringFunction {
            get {
                string value = ResourceManager.GetString("EnumCollectionToStringFunction", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string EnumCollectionToStringFunction is null");
                }
                return value;
            }
        }
        
        public static string EnumToStringDescription {
            get {
                string value = ResourceManager.GetString("EnumToStringDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string EnumToStringDescription is null");
                }
                return value;
            }
        }
        
        public static string FloorDescription {
            get {
                string value = ResourceManager.GetString("FloorDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string FloorDescription is null");
                }
                return value;
            }
        }
        
        public static string GramDescription {
            get {
                string value = ResourceManager.GetString("GramDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string GramDescription is null");
                }
                return value;
            }
        }
        
        public static string GramPerMeterDescription {
            get {
                string value = ResourceManager.GetString("GramPerMeterDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string GramPerMeterDescription is null");
                }
                return value;
            }
        }
        
        public static string HeightFromLevelMarkDescription {
            get {
                string value = ResourceManager.GetString("HeightFromLevelMarkDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string HeightFromLevelMarkDescription is null");
                }
                return value;
            }
        }
        
        public static string HeightFromZeroMarkDescription {
            get {
                string value = ResourceManager.GetString("HeightFromZeroMarkDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string HeightFromZeroMarkDescription is null");
                }
                return value;
            }
        }
        
        public static string IntervalsCountDescription {
            get {
                string value = ResourceManager.GetString("IntervalsCountDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string IntervalsCountDescription is null");
                }
                return value;
            }
        }
        
        public static string InverseTransformationDescription {
            get {
                string value = ResourceManager.GetString("InverseTransformationDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string InverseTransformationDescription is null");
                }
                return value;
            }
        }
        
        public static string KilogramDescription {
            get {
                string value = ResourceManager.GetString("KilogramDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string KilogramDescription is null");
                }
                return value;
            }
        }
        
        public static string KilogramPerMeterDescription {
            get {
                string value = ResourceManager.GetString("KilogramPerMeterDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string KilogramPerMeterDescription is null");
                }
                return value;
            }
        }
        
        public static string MaximumDescription {
            get {
                string value = ResourceManager.GetString("MaximumDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string MaximumDescription is null");
                }
                return value;
            }
        }
        
        public static string MeterDescription {
            get {
                string value = ResourceManager.GetString("MeterDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string MeterDescription is null");
                }
                return value;
            }
        }
        
        public static string MillimeterDescription {
            get {
                string value = ResourceManager.GetString("MillimeterDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string MillimeterDescription is null");
                }
                return value;
            }
        }
        
        public static string Position3DDescription {
            get {
                string value = ResourceManager.GetString("Position3DDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string Position3DDescription is null");
                }
                return value;
            }
        }
        
        public static string Position2DDescription {
            get {
                string value = ResourceManager.GetString("Position2DDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string Position2DDescription is null");
                }
                return value;
            }
        }
        
        public static string MinimumDescription {
            get {
                string value = ResourceManager.GetString("MinimumDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string MinimumDescription is null");
                }
                return value;
            }
        }
        
        public static string No {
            get {
                string value = ResourceManager.GetString("No", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string No is null");
                }
                return value;
            }
        }
        
        public static string ObjectReference {
            get {
                string value = ResourceManager.GetString("ObjectReference", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string ObjectReference is null");
                }
                return value;
            }
        }
        
        public static string PerimeterDescription {
            get {
                string value = ResourceManager.GetString("PerimeterDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string PerimeterDescription is null");
                }
                return value;
            }
        }
        
        public static string PositionOnAxisDescription {
            get {
                string value = ResourceManager.GetString("PositionOnAxisDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string PositionOnAxisDescription is null");
                }
                return value;
            }
        }
        
        public static string ProjectOnXOYDescription {
            get {
                string value = ResourceManager.GetString("ProjectOnXOYDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string ProjectOnXOYDescription is null");
                }
                return value;
            }
        }
        
        public static string RadianDescription {
            get {
                string value = ResourceManager.GetString("RadianDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string RadianDescription is null");
                }
                return value;
            }
        }
        
        public static string RotateAroundZAxisDescription {
            get {
                string value = ResourceManager.GetString("RotateAroundZAxisDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string RotateAroundZAxisDescription is null");
                }
                return value;
            }
        }
        
        public static string RotateOnHalfPiAroundZAxisDescription {
            get {
                string value = ResourceManager.GetString("RotateOnHalfPiAroundZAxisDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string RotateOnHalfPiAroundZAxisDescription is null");
                }
                return value;
            }
        }
        
        public static string RotateOnPiAroundYAxisDescription {
            get {
                string value = ResourceManager.GetString("RotateOnPiAroundYAxisDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string RotateOnPiAroundYAxisDescription is null");
                }
                return value;
            }
        }
        
        public static string RoundDescription {
            get {
                string value = ResourceManager.GetString("RoundDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string RoundDescription is null");
                }
                return value;
            }
        }
        
        public static string RoundPointElementCountDescription {
            get {
                string value = ResourceManager.GetString("RoundPointElementCountDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string RoundPointElementCountDescription is null");
                }
                return value;
            }
        }
        
        public static string SequenceNumberFunction {
            get {
                string value = ResourceManager.GetString("SequenceNumberFunction", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string SequenceNumberFunction is null");
                }
                return value;
            }
        }
        
        public static string SheetNumberDescription {
            get {
                string value = ResourceManager.GetString("SheetNumberDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string SheetNumberDescription is null");
                }
                return value;
            }
        }
        
        public static string SheetOrDocumentNumberDescription {
            get {
                string value = ResourceManager.GetString("SheetOrDocumentNumberDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string SheetOrDocumentNumberDescription is null");
                }
                return value;
            }
        }
        
        public static string DocumentationNumberingDescription {
            get {
                string value = ResourceManager.GetString("DocumentationNumberingDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string DocumentationNumberingDescription is null");
                }
                return value;
            }
        }
        
        public static string StageInWordsDescription {
            get {
                string value = ResourceManager.GetString("StageInWordsDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string StageInWordsDescription is null");
                }
                return value;
            }
        }
        
        public static string StringFirstLetterToUpperDescription {
            get {
                string value = ResourceManager.GetString("StringFirstLetterToUpperDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string StringFirstLetterToUpperDescription is null");
                }
                return value;
            }
        }
        
        public static string StringJoinDescription {
            get {
                string value = ResourceManager.GetString("StringJoinDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string StringJoinDescription is null");
                }
                return value;
            }
        }
        
        public static string StringReplaceDescription {
            get {
                string value = ResourceManager.GetString("StringReplaceDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string StringReplaceDescription is null");
                }
                return value;
            }
        }
        
        public static string StringToLowerDescription {
            get {
                string value = ResourceManager.GetString("StringToLowerDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string StringToLowerDescription is null");
                }
                return value;
            }
        }
        
        public static string StringToUpperDescription {
            get {
                string value = ResourceManager.GetString("StringToUpperDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string StringToUpperDescription is null");
                }
                return value;
            }
        }
        
        public static string SubAxisDescription {
            get {
                string value = ResourceManager.GetString("SubAxisDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string SubAxisDescription is null");
                }
                return value;
            }
        }
        
        public static string ToStringDescription {
            get {
                string value = ResourceManager.GetString("ToStringDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string ToStringDescription is null");
                }
                return value;
            }
        }
        
        public static string ToStringWithParameterDescription(object parameters) {
            Guard.ThrowIf.Argument.IsNull(parameters);
            string value = ResourceManager.GetString("ToStringWithParameterDescription", resourceCulture);
            if (value is null)
            {
                throw new System.NullReferenceException("Resource string ToStringWithParameterDescription is null");
            }
            var dict = new System.Collections.Generic.Dictionary<string, int>()
            {
                { "parameters", 0 }
            };
            var args = Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(value, dict);
            return string.Format(args, parameters);
        }
        
        public static string ToStringWithThreeParametersDescription(object parameters1, object parameters2, object parameters3) {
            Guard.ThrowIf.Argument.IsNull(parameters1);
            Guard.ThrowIf.Argument.IsNull(parameters2);
            Guard.ThrowIf.Argument.IsNull(parameters3);
            string value = ResourceManager.GetString("ToStringWithThreeParametersDescription", resourceCulture);
            if (value is null)
            {
                throw new System.NullReferenceException("Resource string ToStringWithThreeParametersDescription is null");
            }
            var dict = new System.Collections.Generic.Dictionary<string, int>()
            {
                { "parameters1", 0 },
                { "parameters2", 1 },
                { "parameters3", 2 }
            };
            var args = Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(value, dict);
            return string.Format(args, parameters1, parameters2, parameters3);
        }
        
        public static string ToStringWithTwoParametersDescription(object parameters1, object parameters2) {
            Guard.ThrowIf.Argument.IsNull(parameters1);
            Guard.ThrowIf.Argument.IsNull(parameters2);
            string value = ResourceManager.GetString("ToStringWithTwoParametersDescription", resourceCulture);
            if (value is null)
            {
                throw new System.NullReferenceException("Resource string ToStringWithTwoParametersDescription is null");
            }
            var dict = new System.Collections.Generic.Dictionary<string, int>()
            {
                { "parameters1", 0 },
                { "parameters2", 1 }
            };
            var args = Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(value, dict);
            return string.Format(args, parameters1, parameters2);
        }
        
        public static string Transformation(object xPosition, object xRotation, object yPosition, object yRotation, object zPosition, object zRotation) {
            Guard.ThrowIf.Argument.IsNull(xPosition);
            Guard.ThrowIf.Argument.IsNull(xRotation);
            Guard.ThrowIf.Argument.IsNull(yPosition);
            Guard.ThrowIf.Argument.IsNull(yRotation);
            Guard.ThrowIf.Argument.IsNull(zPosition);
            Guard.ThrowIf.Argument.IsNull(zRotation);
            string value = ResourceManager.GetString("Transformation", resourceCulture);
            if (value is null)
            {
                throw new System.NullReferenceException("Resource string Transformation is null");
            }
            var dict = new System.Collections.Generic.Dictionary<string, int>()
            {
                { "xPosition", 0 },
                { "xRotation", 1 },
                { "yPosition", 2 },
                { "yRotation", 3 },
                { "zPosition", 4 },
                { "zRotation", 5 }
            };
            var args = Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(value, dict);
            return string.Format(args, xPosition, xRotation, yPosition, yRotation, zPosition, zRotation);
        }
        
        public static string TransformationFromMeter {
            get {
                string value = ResourceManager.GetString("TransformationFromMeter", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string TransformationFromMeter is null");
                }
                return value;
            }
        }
        
        public static string TransformationFromPosition {
            get {
                string value = ResourceManager.GetString("TransformationFromPosition", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string TransformationFromPosition is null");
                }
                return value;
            }
        }
        
        public static string TransformationFromRotation {
            get {
                string value = ResourceManager.GetString("TransformationFromRotation", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string TransformationFromRotation is null");
                }
                return value;
            }
        }
        
        public static string TransformationFromPositionAndRotation {
            get {
                string value = ResourceManager.GetString("TransformationFromPositionAndRotation", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string TransformationFromPositionAndRotation is null");
                }
                return value;
            }
        }
        
        public static string TranslateToZeroPositionDescription {
            get {
                string value = ResourceManager.GetString("TranslateToZeroPositionDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string TranslateToZeroPositionDescription is null");
                }
                return value;
            }
        }
        
        public static string Yes {
            get {
                string value = ResourceManager.GetString("Yes", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string Yes is null");
                }
                return value;
            }
        }
        
        public static string GetConnectionPointWidth {
            get {
                string value = ResourceManager.GetString("GetConnectionPointWidth", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string GetConnectionPointWidth is null");
                }
                return value;
            }
        }
        
        public static string GetConnectionPointHeight {
            get {
                string value = ResourceManager.GetString("GetConnectionPointHeight", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string GetConnectionPointHeight is null");
                }
                return value;
            }
        }
        
        public static string GetSurfaceArea {
            get {
                string value = ResourceManager.GetString("GetSurfaceArea", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string GetSurfaceArea is null");
                }
                return value;
            }
        }
        
        public static string GetConnectionPointProfile {
            get {
                string value = ResourceManager.GetString("GetConnectionPointProfile", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string GetConnectionPointProfile is null");
                }
                return value;
            }
        }
        
        public static string GetConnectionPointTransformation {
            get {
                string value = ResourceManager.GetString("GetConnectionPointTransformation", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string GetConnectionPointTransformation is null");
                }
                return value;
            }
        }
        
        public static string ToFloatWithParameterDescription(object parameters) {
            Guard.ThrowIf.Argument.IsNull(parameters);
            string value = ResourceManager.GetString("ToFloatWithParameterDescription", resourceCulture);
            if (value is null)
            {
                throw new System.NullReferenceException("Resource string ToFloatWithParameterDescription is null");
            }
            var dict = new System.Collections.Generic.Dictionary<string, int>()
            {
                { "parameters", 0 }
            };
            var args = Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(value, dict);
            return string.Format(args, parameters);
        }
        
        public static string ToFloatWithTwoParametersDescription(object parameters1, object parameters2) {
            Guard.ThrowIf.Argument.IsNull(parameters1);
            Guard.ThrowIf.Argument.IsNull(parameters2);
            string value = ResourceManager.GetString("ToFloatWithTwoParametersDescription", resourceCulture);
            if (value is null)
            {
                throw new System.NullReferenceException("Resource string ToFloatWithTwoParametersDescription is null");
            }
            var dict = new System.Collections.Generic.Dictionary<string, int>()
            {
                { "parameters1", 0 },
                { "parameters2", 1 }
            };
            var args = Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(value, dict);
            return string.Format(args, parameters1, parameters2);
        }
        
        public static string ReverseZDirectionAroundXDescription {
            get {
                string value = ResourceManager.GetString("ReverseZDirectionAroundXDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string ReverseZDirectionAroundXDescription is null");
                }
                return value;
            }
        }
        
        public static string DistanceDescription {
            get {
                string value = ResourceManager.GetString("DistanceDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string DistanceDescription is null");
                }
                return value;
            }
        }
        
        public static string AngleDescription {
            get {
                string value = ResourceManager.GetString("AngleDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string AngleDescription is null");
                }
                return value;
            }
        }
        
        public static string CrossProductDescription {
            get {
                string value = ResourceManager.GetString("CrossProductDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string CrossProductDescription is null");
                }
                return value;
            }
        }
        
        public static string GetZAxisDescription {
            get {
                string value = ResourceManager.GetString("GetZAxisDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string GetZAxisDescription is null");
                }
                return value;
            }
        }
        
        public static string NormalizeDescription {
            get {
                string value = ResourceManager.GetString("NormalizeDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string NormalizeDescription is null");
                }
                return value;
            }
        }
        
        public static string TransformationFromPositionAndAxesDescription {
            get {
                string value = ResourceManager.GetString("TransformationFromPositionAndAxesDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string TransformationFromPositionAndAxesDescription is null");
                }
                return value;
            }
        }
        
        public static string AngleCosFunctionDescription {
            get {
                string value = ResourceManager.GetString("AngleCosFunctionDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string AngleCosFunctionDescription is null");
                }
                return value;
            }
        }
        
        public static string PrincipalAngleWithTrimConversionStrategyDescription {
            get {
                string value = ResourceManager.GetString("PrincipalAngleWithTrimConversionStrategyDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string PrincipalAngleWithTrimConversionStrategyDescription is null");
                }
                return value;
            }
        }
        
        public static string GetTranslationDescription {
            get {
                string value = ResourceManager.GetString("GetTranslationDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string GetTranslationDescription is null");
                }
                return value;
            }
        }
        
        public static string IntersectionForTwoNotParallelRaysOnPlaneDescription {
            get {
                string value = ResourceManager.GetString("IntersectionForTwoNotParallelRaysOnPlaneDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string IntersectionForTwoNotParallelRaysOnPlaneDescription is null");
                }
                return value;
            }
        }
        
        public static string MidPointDescription {
            get {
                string value = ResourceManager.GetString("MidPointDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string MidPointDescription is null");
                }
                return value;
            }
        }
        
        public static string NearestPointAtLine {
            get {
                string value = ResourceManager.GetString("NearestPointAtLine", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string NearestPointAtLine is null");
                }
                return value;
            }
        }
        
        public static string MovePointAlongLineDescription {
            get {
                string value = ResourceManager.GetString("MovePointAlongLineDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string MovePointAlongLineDescription is null");
                }
                return value;
            }
        }
        
        public static string ToSortingPriorityDescription {
            get {
                string value = ResourceManager.GetString("ToSortingPriorityDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string ToSortingPriorityDescription is null");
                }
                return value;
            }
        }
        
        public static string CollectionToSortingPriorityDescription {
            get {
                string value = ResourceManager.GetString("CollectionToSortingPriorityDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string CollectionToSortingPriorityDescription is null");
                }
                return value;
            }
        }
        
        public static string MultilineStringToStringFunctionWithSeparator {
            get {
                string value = ResourceManager.GetString("MultilineStringToStringFunctionWithSeparator", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string MultilineStringToStringFunctionWithSeparator is null");
                }
                return value;
            }
        }
        
        public static string AtanFunctionDescription {
            get {
                string value = ResourceManager.GetString("AtanFunctionDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string AtanFunctionDescription is null");
                }
                return value;
            }
        }
        
        public static string PowDescription {
            get {
                string value = ResourceManager.GetString("PowDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string PowDescription is null");
                }
                return value;
            }
        }
        
        public static string AcosFunctionDescription {
            get {
                string value = ResourceManager.GetString("AcosFunctionDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string AcosFunctionDescription is null");
                }
                return value;
            }
        }
        
        public static string AngleTanFunctionDescription {
            get {
                string value = ResourceManager.GetString("AngleTanFunctionDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string AngleTanFunctionDescription is null");
                }
                return value;
            }
        }
        
        public static string SqrtFunctionDescription {
            get {
                string value = ResourceManager.GetString("SqrtFunctionDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string SqrtFunctionDescription is null");
                }
                return value;
            }
        }
        
        public static string PiFunctionDescription {
            get {
                string value = ResourceManager.GetString("PiFunctionDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string PiFunctionDescription is null");
                }
                return value;
            }
        }
        
        public static string AngleSinFunctionDescription {
            get {
                string value = ResourceManager.GetString("AngleSinFunctionDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string AngleSinFunctionDescription is null");
                }
                return value;
            }
        }
        
        public static string AsinFunctionDescription {
            get {
                string value = ResourceManager.GetString("AsinFunctionDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string AsinFunctionDescription is null");
                }
                return value;
            }
        }
        
        public static string LnFunctionDescription {
            get {
                string value = ResourceManager.GetString("LnFunctionDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string LnFunctionDescription is null");
                }
                return value;
            }
        }
        
        public static string LogFunctionDescription {
            get {
                string value = ResourceManager.GetString("LogFunctionDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string LogFunctionDescription is null");
                }
                return value;
            }
        }
        
        public static string ExpFunctionDescription {
            get {
                string value = ResourceManager.GetString("ExpFunctionDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string ExpFunctionDescription is null");
                }
                return value;
            }
        }
        
        public static string TransformationFromMeterAndRotationDescription {
            get {
                string value = ResourceManager.GetString("TransformationFromMeterAndRotationDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string TransformationFromMeterAndRotationDescription is null");
                }
                return value;
            }
        }
        
        public static string MaxDescription {
            get {
                string value = ResourceManager.GetString("MaxDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string MaxDescription is null");
                }
                return value;
            }
        }
        
        public static string MinDescription {
            get {
                string value = ResourceManager.GetString("MinDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string MinDescription is null");
                }
                return value;
            }
        }
        
        public static string MultilineStringToStringFunction {
            get {
                string value = ResourceManager.GetString("MultilineStringToStringFunction", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string MultilineStringToStringFunction is null");
                }
                return value;
            }
        }
        
        public static string WithoutZCoordinateDescription {
            get {
                string value = ResourceManager.GetString("WithoutZCoordinateDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string WithoutZCoordinateDescription is null");
                }
                return value;
            }
        }
        
        public static string ZCoordinateDescription {
            get {
                string value = ResourceManager.GetString("ZCoordinateDescription", resourceCulture);
                if (value is null)
                {
                    throw new System.NullReferenceException("Resource string ZCoordinateDescription is null");
                }
                return value;
            }
        }
    }
}
