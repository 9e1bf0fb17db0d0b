namespace Eldeza.ModelsRepository.BasicData.Resources {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.ModelsRepository.BasicData.Resources.Strings", typeof(Strings).Assembly);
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
        
        public static string AlongTraceIncutRotation {
            get {
                string ret = ResourceManager.GetString("AlongTraceIncutRotation", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string AlongTraceIncutRotation is null");
                else
                    return ret;
            }
        }
        
        public static string Angle {
            get {
                string ret = ResourceManager.GetString("Angle", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Angle is null");
                else
                    return ret;
            }
        }
        
        public static string ArmLength {
            get {
                string ret = ResourceManager.GetString("ArmLength", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string ArmLength is null");
                else
                    return ret;
            }
        }
        
        public static string Axis {
            get {
                string ret = ResourceManager.GetString("Axis", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Axis is null");
                else
                    return ret;
            }
        }
        
        public static string AxisCenter {
            get {
                string ret = ResourceManager.GetString("AxisCenter", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string AxisCenter is null");
                else
                    return ret;
            }
        }

        public static string AxisDown {
            get {
                string ret = ResourceManager.GetString("AxisDown", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string AxisDown is null");
                else
                    return ret;
            }
        }
        
        public static string AxisDownLeft {
            get {
                string ret = ResourceManager.GetString("AxisDownLeft", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string AxisDownLeft is null");
                else
                    return ret;
            }
        }
        
        public static string AxisDownRight {
            get {
                string ret = ResourceManager.GetString("AxisDownRight", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string AxisDownRight is null");
                else
                    return ret;
            }
        }
        
        public static string AxisLeft {
            get {
                string ret = ResourceManager.GetString("AxisLeft", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string AxisLeft is null");
                else
                    return ret;
            }
        }
        
        public static string AxisRight {
            get {
                string ret = ResourceManager.GetString("AxisRight", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string AxisRight is null");
                else
                    return ret;
            }
        }
        
        public static string AxisUp {
            get {
                string ret = ResourceManager.GetString("AxisUp", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string AxisUp is null");
                else
                    return ret;
            }
        }
        
        public static string AxisUpLeft {
            get {
                string ret = ResourceManager.GetString("AxisUpLeft", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string AxisUpLeft is null");
                else
                    return ret;
            }
        }
        
        public static string AxisUpRight {
            get {
                string ret = ResourceManager.GetString("AxisUpRight", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string AxisUpRight is null");
                else
                    return ret;
            }
        }
        
        public static string BendingRadius {
            get {
                string ret = ResourceManager.GetString("BendingRadius", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string BendingRadius is null");
                else
                    return ret;
            }
        }
        
        public static string BoundingBox {
            get {
                string ret = ResourceManager.GetString("BoundingBox", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string BoundingBox is null");
                else
                    return ret;
            }
        }
        
        public static string BranchTraceIncutRotation {
            get {
                string ret = ResourceManager.GetString("BranchTraceIncutRotation", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string BranchTraceIncutRotation is null");
                else
                    return ret;
            }
        }
        
        public static string CircleConnectionPoint {
            get {
                string ret = ResourceManager.GetString("CircleConnectionPoint", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string CircleConnectionPoint is null");
                else
                    return ret;
            }
        }
        
        public static string CirclePipe {
            get {
                string ret = ResourceManager.GetString("CirclePipe", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string CirclePipe is null");
                else
                    return ret;
            }
        }
        
        public static string CirclePipeLineGeometry {
            get {
                string ret = ResourceManager.GetString("CirclePipeLineGeometry", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string CirclePipeLineGeometry is null");
                else
                    return ret;
            }
        }
        
        public static string Classification {
            get {
                string ret = ResourceManager.GetString("Classification", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Classification is null");
                else
                    return ret;
            }
        }
        
        public static string ClassififcationFilters {
            get {
                string ret = ResourceManager.GetString("ClassififcationFilters", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string ClassififcationFilters is null");
                else
                    return ret;
            }
        }
        
        public static string Color {
            get {
                string ret = ResourceManager.GetString("Color", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Color is null");
                else
                    return ret;
            }
        }
        
        public static string Comment {
            get {
                string ret = ResourceManager.GetString("Comment", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Comment is null");
                else
                    return ret;
            }
        }
        
        public static string ConnectionPoint {
            get {
                string ret = ResourceManager.GetString("ConnectionPoint", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string ConnectionPoint is null");
                else
                    return ret;
            }
        }
        
        public static string ConnectionPointDiameter {
            get {
                string ret = ResourceManager.GetString("ConnectionPointDiameter", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string ConnectionPointDiameter is null");
                else
                    return ret;
            }
        }
        
        public static string ConnectionPointHeight {
            get {
                string ret = ResourceManager.GetString("ConnectionPointHeight", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string ConnectionPointHeight is null");
                else
                    return ret;
            }
        }
        
        public static string ConnectionPointTagName {
            get {
                string ret = ResourceManager.GetString("ConnectionPointTagName", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string ConnectionPointTagName is null");
                else
                    return ret;
            }
        }
        
        public static string ConnectionPointWidth {
            get {
                string ret = ResourceManager.GetString("ConnectionPointWidth", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string ConnectionPointWidth is null");
                else
                    return ret;
            }
        }
               
        public static string ConnectionPointProfile {
            get {
                string ret = ResourceManager.GetString("ConnectionPointProfile", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string ConnectionPointProfile is null");
                else
                    return ret;
            }
        }

        public static string Description {
            get {
                string ret = ResourceManager.GetString("Description", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Description is null");
                else
                    return ret;
            }
        }
        
        public static string Diameter {
            get {
                string ret = ResourceManager.GetString("Diameter", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Diameter is null");
                else
                    return ret;
            }
        }

        public static string Discipline {
            get {
                string ret = ResourceManager.GetString("Discipline", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Discipline is null");
                else
                    return ret;
            }
        }
        
        public static string IncludedClassifications {
            get {
                string ret = ResourceManager.GetString("IncludedClassifications", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string IncludedClassifications is null");
                else
                    return ret;
            }
        }
        
        public static string IncludedDisciplines {
            get {
                string ret = ResourceManager.GetString("IncludedDisciplines", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string IncludedDisciplines is null");
                else
                    return ret;
            }
        }
        
        public static string IncludeInSpecification {
            get {
                string ret = ResourceManager.GetString("IncludeInSpecification", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string IncludeInSpecification is null");
                else
                    return ret;
            }
        }


        public static string Faces {
            get {
                string ret = ResourceManager.GetString("Faces", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Faces is null");
                else
                    return ret;
            }
        }
        
        public static string Geometry {
            get {
                string ret = ResourceManager.GetString("Geometry", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Geometry is null");
                else
                    return ret;
            }
        }
        
        public static string GraphicElement {
            get {
                string ret = ResourceManager.GetString("GraphicElement", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string GraphicElement is null");
                else
                    return ret;
            }
        }
        
        public static string Grip {
            get {
                string ret = ResourceManager.GetString("Grip", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Grip is null");
                else
                    return ret;
            }
        }
        
        public static string GripSize {
            get {
                string ret = ResourceManager.GetString("GripSize", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string GripSize is null");
                else
                    return ret;
            }
        }
        
        public static string Height {
            get {
                string ret = ResourceManager.GetString("Height", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Height is null");
                else
                    return ret;
            }
        }

        public static string InProfile {
            get {
                string ret = ResourceManager.GetString("InProfile", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string InProfile is null");
                else
                    return ret;
            }
        }
        
        public static string Length {
            get {
                string ret = ResourceManager.GetString("Length", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Length is null");
                else
                    return ret;
            }
        }
        
        public static string Line {
            get {
                string ret = ResourceManager.GetString("Line", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Line is null");
                else
                    return ret;
            }
        }
        
        public static string LineEnd {
            get {
                string ret = ResourceManager.GetString("LineEnd", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LineEnd is null");
                else
                    return ret;
            }
        }
        
        public static string LineStart {
            get {
                string ret = ResourceManager.GetString("LineStart", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LineStart is null");
                else
                    return ret;
            }
        }
        
        public static string LocationDependency {
            get {
                string ret = ResourceManager.GetString("LocationDependency", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LocationDependency is null");
                else
                    return ret;
            }
        }
        
        public static string Mass {
            get {
                string ret = ResourceManager.GetString("Mass", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Mass is null");
                else
                    return ret;
            }
        }
        
        public static string ModelGraphic {
            get {
                string ret = ResourceManager.GetString("ModelGraphic", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string ModelGraphic is null");
                else
                    return ret;
            }
        }
        
        public static string NormalizedLength {
            get {
                string ret = ResourceManager.GetString("NormalizedLength", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string NormalizedLength is null");
                else
                    return ret;
            }
        }
        
        public static string OutProfile {
            get {
                string ret = ResourceManager.GetString("OutProfile", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string OutProfile is null");
                else
                    return ret;
            }
        }
        
        public static string PipeGeometry {
            get {
                string ret = ResourceManager.GetString("PipeGeometry", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string PipeGeometry is null");
                else
                    return ret;
            }
        }
        
        public static string Radius {
            get {
                string ret = ResourceManager.GetString("Radius", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Radius is null");
                else
                    return ret;
            }
        }
        
        public static string RectConnectionPoint {
            get {
                string ret = ResourceManager.GetString("RectConnectionPoint", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string RectConnectionPoint is null");
                else
                    return ret;
            }
        }
        
        public static string RectPipe {
            get {
                string ret = ResourceManager.GetString("RectPipe", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string RectPipe is null");
                else
                    return ret;
            }
        }
        
        public static string RectPipeLineGeometry {
            get {
                string ret = ResourceManager.GetString("RectPipeLineGeometry", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string RectPipeLineGeometry is null");
                else
                    return ret;
            }
        }

        public static string SideLength {
            get {
                string ret = ResourceManager.GetString("SideLength", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string SideLength is null");
                else
                    return ret;
            }
        }

        public static string SpaceCirclePipeAngle {
            get {
                string ret = ResourceManager.GetString("SpaceCirclePipeAngle", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string SpaceCirclePipeAngle is null");
                else
                    return ret;
            }
        }

        public static string SpacePipeAdapter {
            get {
                string ret = ResourceManager.GetString("SpacePipeAdapter", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string SpacePipeAdapter is null");
                else
                    return ret;
            }
        }
        
        public static string SpacePipeAdapterGraphic {
            get {
                string ret = ResourceManager.GetString("SpacePipeAdapterGraphic", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string SpacePipeAdapterGraphic is null");
                else
                    return ret;
            }
        }
        
        public static string SpacePipeAngleGraphic {
            get {
                string ret = ResourceManager.GetString("SpacePipeAngleGraphic", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string SpacePipeAngleGraphic is null");
                else
                    return ret;
            }
        }
        
        public static string SpaceRectPipeAngle {
            get {
                string ret = ResourceManager.GetString("SpaceRectPipeAngle", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string SpaceRectPipeAngle is null");
                else
                    return ret;
            }
        }
        
        public static string Specification {
            get {
                string ret = ResourceManager.GetString("Specification", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Specification is null");
                else
                    return ret;
            }
        }
        
        public static string SpecificationChapter {
            get {
                string ret = ResourceManager.GetString("SpecificationChapter", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string SpecificationChapter is null");
                else
                    return ret;
            }
        }
        
        public static string SpecificationTag {
            get {
                string ret = ResourceManager.GetString("SpecificationTag", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string SpecificationTag is null");
                else
                    return ret;
            }
        }
        
        public static string Sphere {
            get {
                string ret = ResourceManager.GetString("Sphere", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Sphere is null");
                else
                    return ret;
            }
        }
        
        public static string Square {
            get {
                string ret = ResourceManager.GetString("Square", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Square is null");
                else
                    return ret;
            }
        }
        
        public static string TraceIncut {
            get {
                string ret = ResourceManager.GetString("TraceIncut", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string TraceIncut is null");
                else
                    return ret;
            }
        }

        public static string CoordinatesAndOrientation {
            get {
                string ret = ResourceManager.GetString("CoordinatesAndOrientation", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string CoordinatesAndOrientation is null");
                else
                    return ret;
            }
        }
        
        public static string Type {
            get {
                string ret = ResourceManager.GetString("Type", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Type is null");
                else
                    return ret;
            }
        }

        public static string TypeOrMark {
            get {
                string ret = ResourceManager.GetString("TypeOrMark", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string TypeOrMark is null");
                else
                    return ret;
            }
        }
        
        public static string Vertices {
            get {
                string ret = ResourceManager.GetString("Vertices", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Vertices is null");
                else
                    return ret;
            }
        }

        public static string Mesh {
            get {
                string ret = ResourceManager.GetString("Mesh", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Mesh is null");
                else
                    return ret;
            }
        }

        public static string DwgViewParameters {
            get {
                string ret = ResourceManager.GetString("DwgViewParameters", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string DwgViewParameters is null");
                else
                    return ret;
            }
        }
        
        public static string Width {
            get {
                string ret = ResourceManager.GetString("Width", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Width is null");
                else
                    return ret;
            }
        }

        public static string LinearNetWeight {
            get {
                string ret = ResourceManager.GetString("LinearNetWeight", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LinearNetWeight is null");
                else
                    return ret;
            }
        }

        public static string NetWeight {
            get {
                string ret = ResourceManager.GetString("NetWeight", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string NetWeight is null");
                else
                    return ret;
            }
        }
        
        public static string AxisXAhead {
            get {
                string ret = ResourceManager.GetString("AxisXAhead", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string AxisXAhead is null");
                else
                    return ret;
            }
        }
        
        public static string AxisXBack {
            get {
                string ret = ResourceManager.GetString("AxisXBack", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string AxisXBack is null");
                else
                    return ret;
            }
        }
        
        public static string AxisYAhead {
            get {
                string ret = ResourceManager.GetString("AxisYAhead", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string AxisYAhead is null");
                else
                    return ret;
            }
        }
        
        public static string AxisYBack {
            get {
                string ret = ResourceManager.GetString("AxisYBack", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string AxisYBack is null");
                else
                    return ret;
            }
        }
        
        public static string LevelElevationMark {
            get {
                string ret = ResourceManager.GetString("LevelElevationMark", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LevelElevationMark is null");
                else
                    return ret;
            }
        }

        public static string Level {
            get {
                string ret = ResourceManager.GetString("Level", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Level is null");
                else
                    return ret;
            }
        }  

        public static string LevelName {
            get {
                string ret = ResourceManager.GetString("LevelName", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LevelName is null");
                else
                    return ret;
            }
        }

        public static string SpaceFilter {
            get {
                string ret = ResourceManager.GetString("SpaceFilter", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string SpaceFilter is null");
                else
                    return ret;
            }
        }
        
        public static string DateWatermark {
            get {
                string ret = ResourceManager.GetString("DateWatermark", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string DateWatermark is null");
                else
                    return ret;
            }
        }

        public static string ProductInstance {
            get {
                string ret = ResourceManager.GetString("ProductInstance", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string ProductInstance is null");
                else
                    return ret;
            }
        }

        public static string ProductInstanceTransparency {
            get {
                string ret = ResourceManager.GetString("ProductInstanceTransparency", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string ProductInstanceTransparency is null");
                else
                    return ret;
            }
        }
        
        public static string PipeSegmentReference {
            get {
                string ret = ResourceManager.GetString("PipeSegmentReference", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string PipeSegmentReference is null");
                else
                    return ret;
            }
        }
        
        public static string ReferenceToProduct {
            get {
                string ret = ResourceManager.GetString("ReferenceToProduct", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string ReferenceToProduct is null");
                else
                    return ret;
            }
        }

        public static string SpecificationDescription {
            get {
                string ret = ResourceManager.GetString("SpecificationDescription", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string SpecificationDescription is null");
                else
                    return ret;
            }
        }
        
        public static string TraceSegmentProductMarker {
            get {
                string ret = ResourceManager.GetString("TraceSegmentProductMarker", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string TraceSegmentProductMarker is null");
                else
                    return ret;
            }
        }
        
        public static string AlongTraceRotation {
            get {
                string ret = ResourceManager.GetString("AlongTraceRotation", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string AlongTraceRotation is null");
                else
                    return ret;
            }
        }
        
        public static string Direction {
            get {
                string ret = ResourceManager.GetString("Direction", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Direction is null");
                else
                    return ret;
            }
        }
        
        public static string ProductName {
            get {
                string ret = ResourceManager.GetString("ProductName", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string ProductName is null");
                else
                    return ret;
            }
        }
        
        public static string PipeAdapterAxis {
            get {
                string ret = ResourceManager.GetString("PipeAdapterAxis", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string PipeAdapterAxis is null");
                else
                    return ret;
            }
        }
        
        public static string AttachmentPoint {
            get {
                string ret = ResourceManager.GetString("AttachmentPoint", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string AttachmentPoint is null");
                else
                    return ret;
            }
        }
        
        public static string SuffixText {
            get {
                string ret = ResourceManager.GetString("SuffixText", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string SuffixText is null");
                else
                    return ret;
            }
        }

        public static string BottomCenter {
            get {
                string ret = ResourceManager.GetString("BottomCenter", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string BottomCenter is null");
                else
                    return ret;
            }
        }
        
        public static string BottomLeft {
            get {
                string ret = ResourceManager.GetString("BottomLeft", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string BottomLeft is null");
                else
                    return ret;
            }
        }
        
        public static string BottomRight {
            get {
                string ret = ResourceManager.GetString("BottomRight", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string BottomRight is null");
                else
                    return ret;
            }
        }

        public static string DenominatorText {
            get {
                string ret = ResourceManager.GetString("DenominatorText", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string DenominatorText is null");
                else
                    return ret;
            }
        }
        
        public static string DisplayMode {
            get {
                string ret = ResourceManager.GetString("DisplayMode", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string DisplayMode is null");
                else
                    return ret;
            }
        }
        
        public static string LeaderDisplayMode {
            get {
                string ret = ResourceManager.GetString("LeaderDisplayMode", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LeaderDisplayMode is null");
                else
                    return ret;
            }
        }
        
        public static string ColumnDisplayMode {
            get {
                string ret = ResourceManager.GetString("ColumnDisplayMode", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string ColumnDisplayMode is null");
                else
                    return ret;
            }
        }
        
        public static string ExtensionLinePosition {
            get {
                string ret = ResourceManager.GetString("ExtensionLinePosition", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string ExtensionLinePosition is null");
                else
                    return ret;
            }
        }
        
        public static string PrefixText {
            get {
                string ret = ResourceManager.GetString("PrefixText", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string PrefixText is null");
                else
                    return ret;
            }
        }
        
        public static string HasDividingLine {
            get {
                string ret = ResourceManager.GetString("HasDividingLine", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string HasDividingLine is null");
                else
                    return ret;
            }
        }
        
        public static string HasExtensionLine {
            get {
                string ret = ResourceManager.GetString("HasExtensionLine", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string HasExtensionLine is null");
                else
                    return ret;
            }
        }
        
        public static string HasFrame {
            get {
                string ret = ResourceManager.GetString("HasFrame", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string HasFrame is null");
                else
                    return ret;
            }
        }
        
        public static string HasLedges {
            get {
                string ret = ResourceManager.GetString("HasLedges", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string HasLedges is null");
                else
                    return ret;
            }
        }
        
        public static string IndentAroundText {
            get {
                string ret = ResourceManager.GetString("IndentAroundText", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string IndentAroundText is null");
                else
                    return ret;
            }
        }
        
        public static string Leader {
            get {
                string ret = ResourceManager.GetString("Leader", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Leader is null");
                else
                    return ret;
            }
        }
        
        public static string LeaderId {
            get {
                string ret = ResourceManager.GetString("LeaderId", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LeaderId is null");
                else
                    return ret;
            }
        }
        
        public static string ProductInstanceId {
            get {
                string ret = ResourceManager.GetString("ProductInstanceId", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string ProductInstanceId is null");
                else
                    return ret;
            }
        }

        public static string LeaderByTemplate {
            get {
                string ret = ResourceManager.GetString("LeaderByTemplate", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LeaderByTemplate is null");
                else
                    return ret;
            }
        }        
        
        public static string LeaderPosition {
            get {
                string ret = ResourceManager.GetString("LeaderPosition", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LeaderPosition is null");
                else
                    return ret;
            }
        }

        public static string LeaderText {
            get {
                string ret = ResourceManager.GetString("LeaderText", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LeaderText is null");
                else
                    return ret;
            }
        }
        
        public static string Left {
            get {
                string ret = ResourceManager.GetString("Left", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Left is null");
                else
                    return ret;
            }
        }
        
        public static string LeftOrientation {
            get {
                string ret = ResourceManager.GetString("LeftOrientation", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LeftOrientation is null");
                else
                    return ret;
            }
        }
        
        public static string MiddleLeft {
            get {
                string ret = ResourceManager.GetString("MiddleLeft", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string MiddleLeft is null");
                else
                    return ret;
            }
        }
        
        public static string MiddleRight {
            get {
                string ret = ResourceManager.GetString("MiddleRight", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string MiddleRight is null");
                else
                    return ret;
            }
        }
        
        public static string MultilineLeader {
            get {
                string ret = ResourceManager.GetString("MultilineLeader", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string MultilineLeader is null");
                else
                    return ret;
            }
        }
        
        public static string NumeratorText {
            get {
                string ret = ResourceManager.GetString("NumeratorText", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string NumeratorText is null");
                else
                    return ret;
            }
        }
        
        public static string Right {
            get {
                string ret = ResourceManager.GetString("Right", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Right is null");
                else
                    return ret;
            }
        }
        
        public static string SimpleLeader {
            get {
                string ret = ResourceManager.GetString("SimpleLeader", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string SimpleLeader is null");
                else
                    return ret;
            }
        }

        public static string SlopeLeader {
            get {
                string ret = ResourceManager.GetString("SlopeLeader", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string SlopeLeader is null");
                else
                    return ret;
            }
        }        
        
        public static string Text {
            get {
                string ret = ResourceManager.GetString("Text", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Text is null");
                else
                    return ret;
            }
        }
        
        public static string Textual {
            get {
                string ret = ResourceManager.GetString("Textual", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Textual is null");
                else
                    return ret;
            }
        }
        
        public static string TextHeight {
            get {
                string ret = ResourceManager.GetString("TextHeight", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string TextHeight is null");
                else
                    return ret;
            }
        }
        
        public static string TopCenter {
            get {
                string ret = ResourceManager.GetString("TopCenter", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string TopCenter is null");
                else
                    return ret;
            }
        }
        
        public static string TopLeft {
            get {
                string ret = ResourceManager.GetString("TopLeft", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string TopLeft is null");
                else
                    return ret;
            }
        }
        
        public static string TopRight {
            get {
                string ret = ResourceManager.GetString("TopRight", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string TopRight is null");
                else
                    return ret;
            }
        }

        public static string Arrow {
            get {
                string ret = ResourceManager.GetString("Arrow", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Arrow is null");
                else
                    return ret;
            }
        }
        
        public static string Dot {
            get {
                string ret = ResourceManager.GetString("Dot", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Dot is null");
                else
                    return ret;
            }
        }
        
        public static string ExtensionLineType {
            get {
                string ret = ResourceManager.GetString("ExtensionLineType", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string ExtensionLineType is null");
                else
                    return ret;
            }
        }
        
        public static string HalfArrow {
            get {
                string ret = ResourceManager.GetString("HalfArrow", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string HalfArrow is null");
                else
                    return ret;
            }
        }
        
        public static string OpenArrow {
            get {
                string ret = ResourceManager.GetString("OpenArrow", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string OpenArrow is null");
                else
                    return ret;
            }
        }
        
        public static string Serif {
            get {
                string ret = ResourceManager.GetString("Serif", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Serif is null");
                else
                    return ret;
            }
        }
        
        public static string LevelLeader {
            get {
                string ret = ResourceManager.GetString("LevelLeader", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LevelLeader is null");
                else
                    return ret;
            }
        }

        public static string GraphicSymbol {
            get {
                string ret = ResourceManager.GetString("GraphicSymbol", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string GraphicSymbol is null");
                else
                    return ret;
            }
        }

        public static string ResizeToFit {
            get {
                string ret = ResourceManager.GetString("ResizeToFit", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string ResizeToFit is null");
                else
                    return ret;
            }
        }
        
        public static string LinearVolume {
            get {
                string ret = ResourceManager.GetString("LinearVolume", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LinearVolume is null");
                else
                    return ret;
            }
        }
        
        public static string TraceSurfaceIncutPoints {
            get {
                string ret = ResourceManager.GetString("TraceSurfaceIncutPoints", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string TraceSurfaceIncutPoints is null");
                else
                    return ret;
            }
        }
        
        public static string RepeatAlongAxis {
            get {
                string ret = ResourceManager.GetString("RepeatAlongAxis", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string RepeatAlongAxis is null");
                else
                    return ret;
            }
        }
        
        public static string BeginOffset {
            get {
                string ret = ResourceManager.GetString("BeginOffset", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string BeginOffset is null");
                else
                    return ret;
            }
        }
        
        public static string DistanceBetweenElements {
            get {
                string ret = ResourceManager.GetString("DistanceBetweenElements", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string DistanceBetweenElements is null");
                else
                    return ret;
            }
        }
        
        public static string MinimumLastSegmentLengthBetweenElements {
            get {
                string ret = ResourceManager.GetString("MinimumLastSegmentLengthBetweenElements", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string MinimumLastSegmentLengthBetweenElements is null");
                else
                    return ret;
            }
        }
        
        public static string EndOffset {
            get {
                string ret = ResourceManager.GetString("EndOffset", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string EndOffset is null");
                else
                    return ret;
            }
        }
        
        public static string RepeatAlongAxisParameters {
            get {
                string ret = ResourceManager.GetString("RepeatAlongAxisParameters", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string RepeatAlongAxisParameters is null");
                else
                    return ret;
            }
        }
        
        public static string HiddenObject {
            get {
                string ret = ResourceManager.GetString("HiddenObject", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string HiddenObject is null");
                else
                    return ret;
            }
        }
        
        public static string InterpolationPoints {
            get {
                string ret = ResourceManager.GetString("InterpolationPoints", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string InterpolationPoints is null");
                else
                    return ret;
            }
        }
        
        public static string LinearInterpolation {
            get {
                string ret = ResourceManager.GetString("LinearInterpolation", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LinearInterpolation is null");
                else
                    return ret;
            }
        }
        
        public static string CircularArcInterpolation {
            get {
                string ret = ResourceManager.GetString("CircularArcInterpolation", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string CircularArcInterpolation is null");
                else
                    return ret;
            }
        }
        
        public static string TraceSegmentInterpolation {
            get {
                string ret = ResourceManager.GetString("TraceSegmentInterpolation", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string TraceSegmentInterpolation is null");
                else
                    return ret;
            }

        }
        
        public static string Scale {
            get {
                string ret = ResourceManager.GetString("Scale", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Scale is null");
                else
                    return ret;
            }
        }
        
        public static string LeaderArrowLength {
            get {
                string ret = ResourceManager.GetString("LeaderArrowLength", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LeaderArrowLength is null");
                else
                    return ret;
            }
        }
        
        public static string LeaderExtensionLineElementLength {
            get {
                string ret = ResourceManager.GetString("LeaderExtensionLineElementLength", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LeaderExtensionLineElementLength is null");
                else
                    return ret;
            }
        }
        
        public static string LeaderParameters {
            get {
                string ret = ResourceManager.GetString("LeaderParameters", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LeaderParameters is null");
                else
                    return ret;
            }
        }
        
        public static string Leaders {
            get {
                string ret = ResourceManager.GetString("Leaders", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Leaders is null");
                else
                    return ret;
            }
        }
        
        public static string LevelCircleRadius {
            get {
                string ret = ResourceManager.GetString("LevelCircleRadius", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LevelCircleRadius is null");
                else
                    return ret;
            }
        }
        
        public static string LevelLabelHeight {
            get {
                string ret = ResourceManager.GetString("LevelLabelHeight", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LevelLabelHeight is null");
                else
                    return ret;
            }
        }
        
        public static string ViewName {
            get {
                string ret = ResourceManager.GetString("ViewName", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string ViewName is null");
                else
                    return ret;
            }
        }
        
        public static string ApproximationAngleStep {
            get {
                string ret = ResourceManager.GetString("ApproximationAngleStep", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string ApproximationAngleStep is null");
                else
                    return ret;
            }
        }
        
        public static string DwgFileName {
            get {
                string ret = ResourceManager.GetString("DwgFileName", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string DwgFileName is null");
                else
                    return ret;
            }
        }
        
        public static string HideAuxiliaryGraphics {
            get {
                string ret = ResourceManager.GetString("HideAuxiliaryGraphics", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string HideAuxiliaryGraphics is null");
                else
                    return ret;
            }
        }
        
        public static string ShowProjection {
            get {
                string ret = ResourceManager.GetString("ShowProjection", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string ShowProjection is null");
                else
                    return ret;
            }
        }
        
        public static string SpaceDwgViewParameters {
            get {
                string ret = ResourceManager.GetString("SpaceDwgViewParameters", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string SpaceDwgViewParameters is null");
                else
                    return ret;
            }
        }
        
        public static string ViewParameters {
            get {
                string ret = ResourceManager.GetString("ViewParameters", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string ViewParameters is null");
                else
                    return ret;
            }
        }

        public static string FirstPosition {
            get {
                string ret = ResourceManager.GetString("FirstPosition", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string FirstPosition is null");
                else
                    return ret;
            }
        }
        
        public static string Position {
            get {
                string ret = ResourceManager.GetString("Position", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Position is null");
                else
                    return ret;
            }
        }
        
        public static string SecondPosition {
            get {
                string ret = ResourceManager.GetString("SecondPosition", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string SecondPosition is null");
                else
                    return ret;
            }
        }
        
        public static string DocumentScale {
            get {
                string ret = ResourceManager.GetString("DocumentScale", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string DocumentScale is null");
                else
                    return ret;
            }
        }
        
        public static string CutFrom {
            get {
                string ret = ResourceManager.GetString("CutFrom", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string CutFrom is null");
                else
                    return ret;
            }
        }
        
        public static string CutLength {
            get {
                string ret = ResourceManager.GetString("CutLength", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string CutLength is null");
                else
                    return ret;
            }
        }
        
        public static string Cutting {
            get {
                string ret = ResourceManager.GetString("Cutting", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Cutting is null");
                else
                    return ret;
            }
        }

        public static string CuttingDirection {
            get {
                string ret = ResourceManager.GetString("CuttingDirection", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string CuttingDirection is null");
                else
                    return ret;
            }
        }

        public static string LinearObjectParameters {
            get {
                string ret = ResourceManager.GetString("LinearObjectParameters", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LinearObjectParameters is null");
                else
                    return ret;
            }
        }

        public static string MaximumLength {
            get {
                string ret = ResourceManager.GetString("MaximumLength", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string MaximumLength is null");
                else
                    return ret;
            }
        }
        
        public static string StartPointPosition {
            get {
                string ret = ResourceManager.GetString("StartPointPosition", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string StartPointPosition is null");
                else
                    return ret;
            }
        }
        
        public static string TargetLength {
            get {
                string ret = ResourceManager.GetString("TargetLength", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string TargetLength is null");
                else
                    return ret;
            }
        }
        
        public static string SpecificationProject {
            get {
                string ret = ResourceManager.GetString("SpecificationProject", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string SpecificationProject is null");
                else
                    return ret;
            }
        }
        
        public static string SpecificationOrder {
            get {
                string ret = ResourceManager.GetString("SpecificationOrder", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string SpecificationOrder is null");
                else
                    return ret;
            }
        }
        
        public static string Continuous {
            get {
                string ret = ResourceManager.GetString("Continuous", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Continuous is null");
                else
                    return ret;
            }
        }
        
        public static string LineType {
            get {
                string ret = ResourceManager.GetString("LineType", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LineType is null");
                else
                    return ret;
            }
        }
        
        public static string DashDotThick {
            get {
                string ret = ResourceManager.GetString("DashDotThick", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string DashDotThick is null");
                else
                    return ret;
            }
        }
        
        public static string DashDotThin {
            get {
                string ret = ResourceManager.GetString("DashDotThin", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string DashDotThin is null");
                else
                    return ret;
            }
        }
        
        public static string Dashed {
            get {
                string ret = ResourceManager.GetString("Dashed", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Dashed is null");
                else
                    return ret;
            }
        }
        
        public static string OffsetPoints {
            get {
                string ret = ResourceManager.GetString("OffsetPoints", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string OffsetPoints is null");
                else
                    return ret;
            }
        }

        public static string AlignmentSlotCount {
            get {
                string ret = ResourceManager.GetString("AlignmentSlotCount", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string AlignmentSlotCount is null");
                else
                    return ret;
            }
        }
        
        public static string ConnectionPointSlotClarification {
            get {
                string ret = ResourceManager.GetString("ConnectionPointSlotClarification", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string ConnectionPointSlotClarification is null");
                else
                    return ret;
            }
        }

        public static string DesignTemplate {
            get {
                string ret = ResourceManager.GetString("DesignTemplate", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string DesignTemplate is null");
                else
                    return ret;
            }
        }
        
        public static string LineWeight {
            get {
                string ret = ResourceManager.GetString("LineWeight", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LineWeight is null");
                else
                    return ret;
            }
        }
        
        public static string LineWeight000 {
            get {
                string ret = ResourceManager.GetString("LineWeight000", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LineWeight000 is null");
                else
                    return ret;
            }
        }
        
        public static string LineWeight005 {
            get {
                string ret = ResourceManager.GetString("LineWeight005", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LineWeight005 is null");
                else
                    return ret;
            }
        }
        
        public static string LineWeight009 {
            get {
                string ret = ResourceManager.GetString("LineWeight009", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LineWeight009 is null");
                else
                    return ret;
            }
        }
        
        public static string LineWeight013 {
            get {
                string ret = ResourceManager.GetString("LineWeight013", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LineWeight013 is null");
                else
                    return ret;
            }
        }
        
        public static string LineWeight015 {
            get {
                string ret = ResourceManager.GetString("LineWeight015", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LineWeight015 is null");
                else
                    return ret;
            }
        }
        
        public static string LineWeight018 {
            get {
                string ret = ResourceManager.GetString("LineWeight018", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LineWeight018 is null");
                else
                    return ret;
            }
        }
        
        public static string LineWeight020 {
            get {
                string ret = ResourceManager.GetString("LineWeight020", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LineWeight020 is null");
                else
                    return ret;
            }
        }
        
        public static string LineWeight025 {
            get {
                string ret = ResourceManager.GetString("LineWeight025", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LineWeight025 is null");
                else
                    return ret;
            }
        }
        
        public static string LineWeight030 {
            get {
                string ret = ResourceManager.GetString("LineWeight030", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LineWeight030 is null");
                else
                    return ret;
            }
        }
        
        public static string LineWeight035 {
            get {
                string ret = ResourceManager.GetString("LineWeight035", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LineWeight035 is null");
                else
                    return ret;
            }
        }
        
        public static string LineWeight040 {
            get {
                string ret = ResourceManager.GetString("LineWeight040", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LineWeight040 is null");
                else
                    return ret;
            }
        }
        
        public static string LineWeight050 {
            get {
                string ret = ResourceManager.GetString("LineWeight050", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LineWeight050 is null");
                else
                    return ret;
            }
        }
        
        public static string LineWeight053 {
            get {
                string ret = ResourceManager.GetString("LineWeight053", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LineWeight053 is null");
                else
                    return ret;
            }
        }
        
        public static string LineWeight060 {
            get {
                string ret = ResourceManager.GetString("LineWeight060", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LineWeight060 is null");
                else
                    return ret;
            }
        }
        
        public static string LineWeight070 {
            get {
                string ret = ResourceManager.GetString("LineWeight070", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LineWeight070 is null");
                else
                    return ret;
            }
        }
        
        public static string LineWeight080 {
            get {
                string ret = ResourceManager.GetString("LineWeight080", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LineWeight080 is null");
                else
                    return ret;
            }
        }
        
        public static string LineWeight090 {
            get {
                string ret = ResourceManager.GetString("LineWeight090", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LineWeight090 is null");
                else
                    return ret;
            }
        }
        
        public static string LineWeight100 {
            get {
                string ret = ResourceManager.GetString("LineWeight100", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LineWeight100 is null");
                else
                    return ret;
            }
        }
        
        public static string LineWeight106 {
            get {
                string ret = ResourceManager.GetString("LineWeight106", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LineWeight106 is null");
                else
                    return ret;
            }
        }
        
        public static string LineWeight120 {
            get {
                string ret = ResourceManager.GetString("LineWeight120", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LineWeight120 is null");
                else
                    return ret;
            }
        }
        
        public static string LineWeight140 {
            get {
                string ret = ResourceManager.GetString("LineWeight140", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LineWeight140 is null");
                else
                    return ret;
            }
        }
        
        public static string LineWeight158 {
            get {
                string ret = ResourceManager.GetString("LineWeight158", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LineWeight158 is null");
                else
                    return ret;
            }
        }
        
        public static string LineWeight200 {
            get {
                string ret = ResourceManager.GetString("LineWeight200", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LineWeight200 is null");
                else
                    return ret;
            }
        }
        
        public static string LineWeight211 {
            get {
                string ret = ResourceManager.GetString("LineWeight211", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LineWeight211 is null");
                else
                    return ret;
            }
        }
        
        public static string AxisBottomCenter {
            get {
                string ret = ResourceManager.GetString("AxisBottomCenter", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string AxisBottomCenter is null");
                else
                    return ret;
            }
        }
        
        public static string AxisBottomLeft {
            get {
                string ret = ResourceManager.GetString("AxisBottomLeft", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string AxisBottomLeft is null");
                else
                    return ret;
            }
        }
        
        public static string AxisBottomRight {
            get {
                string ret = ResourceManager.GetString("AxisBottomRight", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string AxisBottomRight is null");
                else
                    return ret;
            }
        }
        
        public static string AxisMiddleCenter {
            get {
                string ret = ResourceManager.GetString("AxisMiddleCenter", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string AxisMiddleCenter is null");
                else
                    return ret;
            }
        }
        
        public static string AxisMiddleLeft {
            get {
                string ret = ResourceManager.GetString("AxisMiddleLeft", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string AxisMiddleLeft is null");
                else
                    return ret;
            }
        }
        
        public static string AxisMiddleRight {
            get {
                string ret = ResourceManager.GetString("AxisMiddleRight", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string AxisMiddleRight is null");
                else
                    return ret;
            }
        }
        
        public static string AxisTopCenter {
            get {
                string ret = ResourceManager.GetString("AxisTopCenter", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string AxisTopCenter is null");
                else
                    return ret;
            }
        }
        
        public static string AxisTopLeft {
            get {
                string ret = ResourceManager.GetString("AxisTopLeft", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string AxisTopLeft is null");
                else
                    return ret;
            }
        }
        
        public static string AxisTopRight {
            get {
                string ret = ResourceManager.GetString("AxisTopRight", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string AxisTopRight is null");
                else
                    return ret;
            }
        }
        
        public static string TraceAxisKind {
            get {
                string ret = ResourceManager.GetString("TraceAxisKind", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string TraceAxisKind is null");
                else
                    return ret;
            }
        }
        
        public static string Graphics {
            get {
                string ret = ResourceManager.GetString("Graphics", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Graphics is null");
                else
                    return ret;
            }
        }
        
        public static string DesignParameters {
            get {
                string ret = ResourceManager.GetString("DesignParameters", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string DesignParameters is null");
                else
                    return ret;
            }
        }
        
        public static string LevelNumber {
            get {
                string ret = ResourceManager.GetString("LevelNumber", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LevelNumber is null");
                else
                    return ret;
            }
        }
        
        public static string LevelSelection {
            get {
                string ret = ResourceManager.GetString("LevelSelection", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LevelSelection is null");
                else
                    return ret;
            }
        }
        
        public static string VisibleLevelsSelection {
            get {
                string ret = ResourceManager.GetString("VisibleLevelsSelection", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string VisibleLevelsSelection is null");
                else
                    return ret;
            }
            
        }
        
        public static string VisibleLevels {
            get {
                string ret = ResourceManager.GetString("VisibleLevels", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string VisibleLevels is null");
                else
                    return ret;
            }

        }
        
        public static string CurrentLevel {
            get {
                string ret = ResourceManager.GetString("CurrentLevel", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string CurrentLevel is null");
                else
                    return ret;
            }

        }
        
        public static string None {
            get {
                string ret = ResourceManager.GetString("None", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string None is null");
                else
                    return ret;
            }
        }
        
        public static string TextOnly {
            get {
                string ret = ResourceManager.GetString("TextOnly", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string TextOnly is null");
                else
                    return ret;
            }
        }
        
        public static string WholeLeader {
            get {
                string ret = ResourceManager.GetString("WholeLeader", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string WholeLeader is null");
                else
                    return ret;
            }
        }
        
        public static string HideBackground {
            get {
                string ret = ResourceManager.GetString("HideBackground", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string HideBackground is null");
                else
                    return ret;
            }
        }

        public static string Room {
            get {
                string ret = ResourceManager.GetString("Room", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Room is null");
                else
                    return ret;
            }

        }

        public static string RoomNumber {
            get {
                string ret = ResourceManager.GetString("RoomNumber", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string RoomNumber is null");
                else
                    return ret;
            }

        }

        public static string RoomName {
            get {
                string ret = ResourceManager.GetString("RoomName", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string RoomName is null");
                else
                    return ret;
            }

        }
        
        public static string ReferencePoints {
            get {
                string ret = ResourceManager.GetString("ReferencePoints", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string ReferencePoints is null");
                else
                    return ret;
            }
        }
        
        public static string CurrentSystem {
            get {
                string ret = ResourceManager.GetString("CurrentSystem", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string CurrentSystem is null");
                else
                    return ret;
            }
        }
        
        public static string System {
            get {
                string ret = ResourceManager.GetString("System", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string System is null");
                else
                    return ret;
            }
        }
        
        public static string Systems {
            get {
                string ret = ResourceManager.GetString("Systems", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Systems is null");
                else
                    return ret;
            }
        }
        
        public static string VisibleSystemsSelection {
            get {
                string ret = ResourceManager.GetString("VisibleSystemsSelection", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string VisibleSystemsSelection is null");
                else
                    return ret;
            }
            
        }
        
        public static string VisibleSystems {
            get {
                string ret = ResourceManager.GetString("VisibleSystems", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string VisibleSystems is null");
                else
                    return ret;
            }

        }
        
        public static string SystemName {
            get {
                string ret = ResourceManager.GetString("SystemName", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string SystemName is null");
                else
                    return ret;
            }

        }
        
        public static string HighlightedSystems {
            get {
                string ret = ResourceManager.GetString("HighlightedSystems", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string HighlightedSystems is null");
                else
                    return ret;
            }

        }
        
        public static string Building {
            get {
                string ret = ResourceManager.GetString("Building", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Building is null");
                else
                    return ret;
            }
        }

        public static string BuildingName {
            get {
                string ret = ResourceManager.GetString("BuildingName", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string BuildingName is null");
                else
                    return ret;
            }

        }

        public static string CurrentBuilding {
            get {
                string ret = ResourceManager.GetString("CurrentBuilding", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string CurrentBuilding is null");
                else
                    return ret;
            }

        }
        
        public static string LevelCharacteristics {
            get {
                string ret = ResourceManager.GetString("LevelCharacteristics", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string LevelCharacteristics is null");
                else
                    return ret;
            }
        }
        
        public static string HeightFromLevelMark {
            get {
                string ret = ResourceManager.GetString("HeightFromLevelMark", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string HeightFromLevelMark is null");
                else
                    return ret;
            }
        }
        
        public static string Categorization {
            get {
                string ret = ResourceManager.GetString("Categorization", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Categorization is null");
                else
                    return ret;
            }
        }

        public static string ProductKind {
            get {
                string ret = ResourceManager.GetString("ProductKind", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string ProductKind is null");
                else
                    return ret;
            }
        }
        
        public static string Catalog {
            get {
                string ret = ResourceManager.GetString("Catalog", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Catalog is null");
                else
                    return ret;
            }
        }
        
        public static string CatalogedComponent {
            get {
                string ret = ResourceManager.GetString("CatalogedComponent", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string CatalogedComponent is null");
                else
                    return ret;
            }
        }
        
        public static string DesignedComponent {
            get {
                string ret = ResourceManager.GetString("DesignedComponent", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string DesignedComponent is null");
                else
                    return ret;
            }
        }
        
        public static string ImportedComponent {
            get {
                string ret = ResourceManager.GetString("ImportedComponent", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string ImportedComponent is null");
                else
                    return ret;
            }
        }
        
        public static string CatalogedComponents {
            get {
                string ret = ResourceManager.GetString("CatalogedComponents", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string CatalogedComponents is null");
                else
                    return ret;
            }
        }
        
        public static string DesignedComponents {
            get {
                string ret = ResourceManager.GetString("DesignedComponents", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string DesignedComponents is null");
                else
                    return ret;
            }
        }
        
        public static string ImportedComponents {
            get {
                string ret = ResourceManager.GetString("ImportedComponents", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string ImportedComponents is null");
                else
                    return ret;
            }
        }
        
        public static string Components {
            get {
                string ret = ResourceManager.GetString("Components", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Components is null");
                else
                    return ret;
            }
        }

        public static string Template {
            get {
                string ret = ResourceManager.GetString("Template", resourceCulture);
                if(ret is null)
                    throw new System.NullReferenceException("Resource string Template is null");
                else
                    return ret;
            }
        }

        public static string StaticGraphic {
            get {
                string ret = ResourceManager.GetString("StaticGraphic", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string StaticGraphic is null");
                else
                    return ret;
            }
        }

        public static string Repeater {
            get {
                string ret = ResourceManager.GetString("Repeater", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string Repeater is null");
                else
                    return ret;
            }
        }

        public static string BuildingLevelRoom {
            get {
                string ret = ResourceManager.GetString("BuildingLevelRoom", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string BuildingLevelRoom is null");
                else
                    return ret;
            }
        }

        public static string ConnectionPoints {
            get {
                string ret = ResourceManager.GetString("ConnectionPoints", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string ConnectionPoints is null");
                else
                    return ret;
            }
        }

        public static string Products {
            get {
                string ret = ResourceManager.GetString("Products", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string Products is null");
                else
                    return ret;
            }
        }

        public static string AdditionalLevelParameters {
            get {
                string ret = ResourceManager.GetString("AdditionalLevelParameters", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string AdditionalLevelParameters is null");
                else
                    return ret;
            }
        }

        public static string ByStructureAxis {
            get {
                string ret = ResourceManager.GetString("ByStructureAxis", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string ByStructureAxis is null");
                else
                    return ret;
            }
        }
        
        public static string MatchConnectionPoints {
            get {
                string ret = ResourceManager.GetString("MatchConnectionPoints", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string MatchConnectionPoints is null");
                else
                    return ret;
            }
        }
        
        public static string MatchObjectDimensions {
            get {
                string ret = ResourceManager.GetString("MatchObjectDimensions", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string MatchObjectDimensions is null");
                else
                    return ret;
            }
        }

        public static string ResizeMode {
            get {
                string ret = ResourceManager.GetString("ResizeMode", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string ResizeMode is null");
                else
                    return ret;
            }
        }
        
        public static string ProductId {
            get {
                string ret = ResourceManager.GetString("ProductId", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string ProductId is null");
                else
                    return ret;
            }
        }

        public static string UniqueProductId {
            get {
                string ret = ResourceManager.GetString("UniqueProductId", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string UniqueProductId is null");
                else
                    return ret;
            }
        }
        
        public static string GlobalTransformationMatrix {
            get {
                string ret = ResourceManager.GetString("GlobalTransformationMatrix", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string GlobalTransformationMatrix is null");
                else
                    return ret;
            }
        }

        public static string ParametricGraphic {
            get {
                string ret = ResourceManager.GetString("ParametricGraphic", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string ParametricGraphic is null");
                else
                    return ret;
            }
        }
                
        public static string Data {
            get {
                string ret = ResourceManager.GetString("Data", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string Data is null");
                else
                    return ret;
            }
        }

        public static string GeometryParameters {
            get {
                string ret = ResourceManager.GetString("GeometryParameters", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string GeometryParameters is null");
                else
                    return ret;
            }
        }

        public static string SegmentEntryConnectionPoint {
            get {
                string ret = ResourceManager.GetString("SegmentEntryConnectionPoint", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string SegmentEntryConnectionPoint is null");
                else
                    return ret;
            }
        }

        public static string SegmentExitConnectionPoint {
            get {
                string ret = ResourceManager.GetString("SegmentExitConnectionPoint", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string SegmentExitConnectionPoint is null");
                else
                    return ret;
            }
        }

        public static string ParametricGraphicState {
            get {
                string ret = ResourceManager.GetString("ParametricGraphicState", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string ParametricGraphicState is null");
                else
                    return ret;
            }
        }

        public static string Checks {
            get {
                string ret = ResourceManager.GetString("Checks", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string Checks is null");
                else
                    return ret;
            }
        }

        public static string CheckVentilationSystemBreak {
            get {
                string ret = ResourceManager.GetString("CheckVentilationSystemBreak", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string CheckVentilationSystemBreak is null");
                else
                    return ret;
            }
        }

        public static string StandardComponents {
            get {
                string ret = ResourceManager.GetString("StandardComponents", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string StandardComponents is null");
                else
                    return ret;
            }
        }

        public static string ProjectComponents {
            get {
                string ret = ResourceManager.GetString("ProjectComponents", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string ProjectComponents is null");
                else
                    return ret;
            }
        }

        public static string SpecificationType {
            get {
                string ret = ResourceManager.GetString("SpecificationType", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string SpecificationType is null");
                else
                    return ret;
            }
        }

        public static string EquipmentTypes {
            get {
                string ret = ResourceManager.GetString("EquipmentTypes", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string EquipmentTypes is null");
                else
                    return ret;
            }
        }
        
        public static string ElementHighlightingMode {
            get {
                string ret = ResourceManager.GetString("ElementHighlightingMode", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string ElementHighlightingMode is null");
                else
                    return ret;
            }
        }

        public static string Highlighting {
            get {
                string ret = ResourceManager.GetString("Highlighting", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string Highlighting is null");
                else
                    return ret;
            }
        }

        public static string NoSystem {
            get {
                string ret = ResourceManager.GetString("NoSystem", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string NoSystem is null");
                else
                    return ret;
            }
        }
        
        public static string IsLastElement{
            get {
                string ret = ResourceManager.GetString("IsLastElement", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string IsLastElement is null");
                else
                    return ret;
            }
        }
        
        public static string DeprecatedObject {
            get {
                string ret = ResourceManager.GetString("DeprecatedObject", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string DeprecatedObject is null");
                else
                    return ret;
            }
        }
        
        public static string TrashCan {
            get {
                string ret = ResourceManager.GetString("TrashCan", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string TrashCan is null");
                else
                    return ret;
            }
        }

        public static string LastState {
            get {
                string ret = ResourceManager.GetString("LastState", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string LastState is null");
                else
                    return ret;
            }
        }

        public static string State {
            get {
                string ret = ResourceManager.GetString("State", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string State is null");
                else
                    return ret;
            }
        }

        public static string IsometricDwgViewParameters {
            get {
                string ret = ResourceManager.GetString("IsometricDwgViewParameters", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string IsometricDwgViewParameters is null");
                else
                    return ret;
            }
        }

        public static string CameraDirection {
            get {
                string ret = ResourceManager.GetString("CameraDirection", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string CameraDirection is null");
                else
                    return ret;
            }
        }

        public static string TopView {
            get {
                string ret = ResourceManager.GetString("TopView", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string TopView is null");
                else
                    return ret;
            }
        }

        public static string BottomView {
            get {
                string ret = ResourceManager.GetString("BottomView", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string BottomView is null");
                else
                    return ret;
            }
        }
        
        public static string LeftView {
            get {
                string ret = ResourceManager.GetString("LeftView", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string LeftView is null");
                else
                    return ret;
            }
        }

        public static string RightView {
            get {
                string ret = ResourceManager.GetString("RightView", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string RightView is null");
                else
                    return ret;
            }
        }
        
        public static string FrontView {
            get {
                string ret = ResourceManager.GetString("FrontView", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string FrontView is null");
                else
                    return ret;
            }
        }
        
        public static string BackView {
            get {
                string ret = ResourceManager.GetString("BackView", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string BackView is null");
                else
                    return ret;
            }
        }
        
        public static string SEIsometricView {
            get {
                string ret = ResourceManager.GetString("SEIsometricView", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string SEIsometricView is null");
                else
                    return ret;
            }
        }

        public static string SWIsometricView {
            get {
                string ret = ResourceManager.GetString("SWIsometricView", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string SWIsometricView is null");
                else
                    return ret;
            }
        }

        public static string NWIsometricView {
            get {
                string ret = ResourceManager.GetString("NWIsometricView", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string NWIsometricView is null");
                else
                    return ret;
            }
        }

        public static string NEIsometricView {
            get {
                string ret = ResourceManager.GetString("NEIsometricView", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string NEIsometricView is null");
                else
                    return ret;
            }
        }

        public static string TableViewsProfiles {
            get {
                string ret = ResourceManager.GetString("TableViewsProfiles", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string TableViewsProfiles is null");
                else
                    return ret;
            }
        }

        public static string LeaderTemplates {
            get {
                string ret = ResourceManager.GetString("LeaderTemplates", resourceCulture);
                if (ret is null)
                    throw new System.NullReferenceException("Resource string LeaderTemplates is null");
                else
                    return ret;
            }
        }

        public static string ColumnWidth {
            get
            {
                var ret = ResourceManager.GetString("ColumnWidth", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ColumnWidth is null");
                else
                    return ret;
            }
        }

        public static string ExportToDwg
        {
            get
            {
                var ret = ResourceManager.GetString("ExportToDwg", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ExportToDwg is null");
                else
                    return ret;
            }
        }

        public static string ExportToDwgTemplate
        {
            get
            {
                var ret = ResourceManager.GetString("ExportToDwgTemplate", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ExportToDwgTemplate is null");
                else
                    return ret;
            }
        }
        
        public static string ExportToWord
        {
            get
            {
                var ret = ResourceManager.GetString("ExportToWord", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ExportToWord is null");
                else
                    return ret;
            }
        }

        public static string ExportToWordTemplate
        {
            get
            {
                var ret = ResourceManager.GetString("ExportToWordTemplate", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ExportToWordTemplate is null");
                else
                    return ret;
            }
        }

        public static string FirstPageTemplate
        {
            get
            {
                var ret = ResourceManager.GetString("FirstPageTemplate", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string FirstPageTemplate is null");
                else
                    return ret;
            }
        }

        public static string GroupUp
        {
            get
            {
                var ret = ResourceManager.GetString("GroupUp", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string GroupUp is null");
                else
                    return ret;
            }
        }

        public static string ParentGroupId
        {
            get
            {
                var ret = ResourceManager.GetString("ParentGroupId", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ParentGroupId is null");
                else
                    return ret;
            }
        }

        public static string SubsequentPagesTemplate
        {
            get
            {
                var ret = ResourceManager.GetString("SubsequentPagesTemplate", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string SubsequentPagesTemplate is null");
                else
                    return ret;
            }
        }

        public static string TableViewColumn
        {
            get
            {
                var ret = ResourceManager.GetString("TableViewColumn", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableViewColumn is null");
                else
                    return ret;
            }
        }

        public static string TableViewColumnsOrder
        {
            get
            {
                var ret = ResourceManager.GetString("TableViewColumnsOrder", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableViewColumnsOrder is null");
                else
                    return ret;
            }
        }

        public static string TableViewGroup
        {
            get
            {
                var ret = ResourceManager.GetString("TableViewGroup", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableViewGroup is null");
                else
                    return ret;
            }
        }
        
        public static string NumberOfEmptyRowsBeforeSubGroups {
            get
            {
                var ret = ResourceManager.GetString("NumberOfEmptyRowsBeforeSubGroups", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string NumberOfEmptyRowsBeforeSubGroups is null");
                else
                    return ret;
            }
        }
        
        public static string NumberOfEmptyRowsAfterSubGroups {
            get
            {
                var ret = ResourceManager.GetString("NumberOfEmptyRowsAfterSubGroups", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string NumberOfEmptyRowsAfterSubGroups is null");
                else
                    return ret;
            }
        }
        
        public static string NumberOfEmptyRowsBeforeSubGroupsDescription {
            get
            {
                var ret = ResourceManager.GetString("NumberOfEmptyRowsBeforeSubGroupsDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string NumberOfEmptyRowsBeforeSubGroupsDescription is null");
                else
                    return ret;
            }
        }
        
        public static string NumberOfEmptyRowsAfterSubGroupsDescription {
            get
            {
                var ret = ResourceManager.GetString("NumberOfEmptyRowsAfterSubGroupsDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string NumberOfEmptyRowsAfterSubGroupsDescription is null");
                else
                    return ret;
            }
        }

        public static string TitlePageTemplate
        {
            get
            {
                var ret = ResourceManager.GetString("TitlePageTemplate", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TitlePageTemplate is null");
                else
                    return ret;
            }
        }

        public static string ColumnId
        {
            get
            {
                var ret = ResourceManager.GetString("ColumnId", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ColumnId is null");
                else
                    return ret;
            }
        }

        public static string ComparisonOperator
        {
            get
            {
                var ret = ResourceManager.GetString("ComparisonOperator", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ComparisonOperator is null");
                else
                    return ret;
            }
        }

        public static string Count
        {
            get
            {
                var ret = ResourceManager.GetString("Count", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Count is null");
                else
                    return ret;
            }
        }

        public static string OutputTheValue
        {
            get
            {
                var ret = ResourceManager.GetString("OutputTheValue", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string OutputTheValue is null");
                else
                    return ret;
            }
        }

        public static string FilterByFamilyId
        {
            get
            {
                var ret = ResourceManager.GetString("FilterByFamilyId", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string FilterByFamilyId is null");
                else
                    return ret;
            }
        }

        public static string FilterByPropertyId
        {
            get
            {
                var ret = ResourceManager.GetString("FilterByPropertyId", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string FilterByPropertyId is null");
                else
                    return ret;
            }
        }

        public static string FilterId
        {
            get
            {
                var ret = ResourceManager.GetString("FilterId", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string FilterId is null");
                else
                    return ret;
            }
        }

        public static string GroupId
        {
            get
            {
                var ret = ResourceManager.GetString("GroupId", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string GroupId is null");
                else
                    return ret;
            }
        }

        public static string JoinType
        {
            get
            {
                var ret = ResourceManager.GetString("JoinType", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string JoinType is null");
                else
                    return ret;
            }
        }

        public static string Mask
        {
            get
            {
                var ret = ResourceManager.GetString("Mask", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Mask is null");
                else
                    return ret;
            }
        }

        public static string DefaultValueForAbsentProperties {
            get
            {
                var ret = ResourceManager.GetString("DefaultValueForAbsentProperties", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DefaultValueForAbsentProperties is null");
                else
                    return ret;
            }
        }

        public static string DefaultValuePropertyDescription
        {
            get
            {
                var ret = ResourceManager.GetString("DefaultValuePropertyDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DefaultValuePropertyDescription is null");
                else
                    return ret;
            }
        }

        public static string PropertyId
        {
            get
            {
                var ret = ResourceManager.GetString("PropertyId", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string PropertyId is null");
                else
                    return ret;
            }
        }

        public static string ReferenceValue
        {
            get
            {
                var ret = ResourceManager.GetString("ReferenceValue", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ReferenceValue is null");
                else
                    return ret;
            }
        }

        public static string SelectedFamilyId
        {
            get
            {
                var ret = ResourceManager.GetString("SelectedFamilyId", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string SelectedFamilyId is null");
                else
                    return ret;
            }
        }

        public static string SumUp
        {
            get
            {
                var ret = ResourceManager.GetString("SumUp", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string SumUp is null");
                else
                    return ret;
            }
        }

        public static string TableViewColumnReflection
        {
            get
            {
                var ret = ResourceManager.GetString("TableViewColumnReflection", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableViewColumnReflection is null");
                else
                    return ret;
            }
        }

        public static string TableViewFilter
        {
            get
            {
                var ret = ResourceManager.GetString("TableViewFilter", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableViewFilter is null");
                else
                    return ret;
            }
        }

        public static string TableViewFilterByFamily
        {
            get
            {
                var ret = ResourceManager.GetString("TableViewFilterByFamily", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableViewFilterByFamily is null");
                else
                    return ret;
            }
        }

        public static string TableViewFilterByProperty
        {
            get
            {
                var ret = ResourceManager.GetString("TableViewFilterByProperty", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableViewFilterByProperty is null");
                else
                    return ret;
            }
        }

        public static string TableViewFilterByReferencedObject
        {
            get
            {
                var ret = ResourceManager.GetString("TableViewFilterByReferencedObject", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableViewFilterByReferencedObject is null");
                else
                    return ret;
            }
        }

        public static string InstancesCount
        {
            get
            {
                var ret = ResourceManager.GetString("InstancesCount", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string InstancesCount is null");
                else
                    return ret;
            }
        }

        public static string Prototype
        {
            get
            {
                var ret = ResourceManager.GetString("Prototype", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Prototype is null");
                else
                    return ret;
            }
        }

        public static string TableViewProfile
        {
            get
            {
                var ret = ResourceManager.GetString("TableViewProfile", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableViewProfile is null");
                else
                    return ret;
            }
        }

        public static string FamilyFieldIdentifiers
        {
            get
            {
                var ret = ResourceManager.GetString("FamilyFieldIdentifiers", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string FamilyFieldIdentifiers is null");
                else
                    return ret;
            }
        }

        public static string NestedFamilyFieldIdentifiers
        {
            get
            {
                var ret = ResourceManager.GetString("NestedFamilyFieldIdentifiers", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string NestedFamilyFieldIdentifiers is null");
                else
                    return ret;
            }
        }

        public static string Counter
        {
            get
            {
                var ret = ResourceManager.GetString("Counter", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Counter is null");
                else
                    return ret;
            }
        }

        public static string CounterName
        {
            get
            {
                var ret = ResourceManager.GetString("CounterName", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string CounterName is null");
                else
                    return ret;
            }
        }

        public static string InitialCounterValue
        {
            get
            {
                var ret = ResourceManager.GetString("InitialCounterValue", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string InitialCounterValue is null");
                else
                    return ret;
            }
        }

        public static string CustomIsometricView
        {
            get
            {
                var ret = ResourceManager.GetString("CustomIsometricView", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string CustomIsometricView is null");
                else
                    return ret;
            }
        }

        public static string Name
        {
            get
            {
                var ret = ResourceManager.GetString("Name", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Name is null");
                else
                    return ret;
            }
        }
        
        public static string Index
        {
            get
            {
                var ret = ResourceManager.GetString("Index", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Index is null");
                else
                    return ret;
            }
        }

        public static string CurrentTableViewProfile
        {
            get
            {
                var ret = ResourceManager.GetString("CurrentTableViewProfile", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string CurrentTableViewProfile is null");
                else
                    return ret;
            }
        }
        
        public static string CounterIdentifiers
        {
            get
            {
                var ret = ResourceManager.GetString("CounterIdentifiers", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string CounterIdentifiers is null");
                else
                    return ret;
            }
        }

        public static string GlobalCounter
        {
            get
            {
                var ret = ResourceManager.GetString("GlobalCounter", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string GlobalCounter is null");
                else
                    return ret;
            }
        }

        public static string GlobalCounterInitialValue
        {
            get
            {
                var ret = ResourceManager.GetString("GlobalCounterInitialValue", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string GlobalCounterInitialValue is null");
                else
                    return ret;
            }
        }
        
        public static string Grouping
        {
            get
            {
                var ret = ResourceManager.GetString("Grouping", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Grouping is null");
                else
                    return ret;
            }
        }

        public static string Sorting
        {
            get
            {
                var ret = ResourceManager.GetString("Sorting", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Sorting is null");
                else
                    return ret;
            }
        }
        
        public static string SeparatorsBetweenGroups
        {
            get
            {
                var ret = ResourceManager.GetString("SeparatorsBetweenGroups", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string SeparatorsBetweenGroups is null");
                else
                    return ret;
            }
        }
        
        public static string LeaderPositionHeight
        {
            get
            {
                var ret = ResourceManager.GetString("LeaderPositionHeight", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string LeaderPositionHeight is null");
                else
                    return ret;
            }
        }
        
        public static string ColumnProperties
        {
            get
            {
                var ret = ResourceManager.GetString("ColumnProperties", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ColumnProperties is null");
                else
                    return ret;
            }
        }
        
        public static string DoNotDisplay
        {
            get
            {
                var ret = ResourceManager.GetString("DoNotDisplay", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DoNotDisplay is null");
                else
                    return ret;
            }
        }
        
        public static string DisplayOnlyInTableView
        {
            get
            {
                var ret = ResourceManager.GetString("DisplayOnlyInTableView", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DisplayOnlyInTableView is null");
                else
                    return ret;
            }
        }
        
        public static string DisplayInTableViewAndDocument
        {
            get
            {
                var ret = ResourceManager.GetString("DisplayInTableViewAndDocument", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DisplayInTableViewAndDocument is null");
                else
                    return ret;
            }
        }
        
        public static string Numeric
        {
            get
            {
                var ret = ResourceManager.GetString("Numeric", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Numeric is null");
                else
                    return ret;
            }
        }
        
        public static string PostsummationMask
        {
            get
            {
                var ret = ResourceManager.GetString("PostsummationMask", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string PostsummationMask is null");
                else
                    return ret;
            }
        }
        
        public static string Separator
        {
            get
            {
                var ret = ResourceManager.GetString("Separator", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Separator is null");
                else
                    return ret;
            }
        }
        
        public static string SummationKind
        {
            get
            {
                var ret = ResourceManager.GetString("SummationKind", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string SummationKind is null");
                else
                    return ret;
            }
        }
        
        public static string DoNotSort
        {
            get
            {
                var ret = ResourceManager.GetString("DoNotSort", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DoNotSort is null");
                else
                    return ret;
            }
        }
        
        public static string AscendingOrder
        {
            get
            {
                var ret = ResourceManager.GetString("AscendingOrder", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string AscendingOrder is null");
                else
                    return ret;
            }
        }

        public static string DescendingOrder
        {
            get
            {
                var ret = ResourceManager.GetString("DescendingOrder", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DescendingOrder is null");
                else
                    return ret;
            }
        }
        
        public static string ColumnsSortingOrder
        {
            get
            {
                var ret = ResourceManager.GetString("ColumnsSortingOrder", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ColumnsSortingOrder is null");
                else
                    return ret;
            }
        }
        
        public static string ColumnSortingPriority
        {
            get
            {
                var ret = ResourceManager.GetString("ColumnSortingPriority", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ColumnSortingPriority is null");
                else
                    return ret;
            }
        }
        
        public static string ExportToWordTemplateDescription
        {
            get
            {
                var ret = ResourceManager.GetString("ExportToWordTemplateDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ExportToWordTemplateDescription is null");
                else
                    return ret;
            }
        }
        
        public static string TableViewName
        {
            get
            {
                var ret = ResourceManager.GetString("TableViewName", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableViewName is null");
                else
                    return ret;
            }
        }
        
        public static string TableViewNameDescription
        {
            get
            {
                var ret = ResourceManager.GetString("TableViewNameDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableViewNameDescription is null");
                else
                    return ret;
            }
        }
        
        public static string ColumnName
        {
            get
            {
                var ret = ResourceManager.GetString("ColumnName", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ColumnName is null");
                else
                    return ret;
            }
        }
        
        public static string ColumnNameDescription
        {
            get
            {
                var ret = ResourceManager.GetString("ColumnNameDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ColumnNameDescription is null");
                else
                    return ret;
            }
        }
        
        public static string ColumnWidthDescription
        {
            get
            {
                var ret = ResourceManager.GetString("ColumnWidthDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ColumnWidthDescription is null");
                else
                    return ret;
            }
        }
        
        public static string DisplayModeDescription
        {
            get
            {
                var ret = ResourceManager.GetString("DisplayModeDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DisplayModeDescription is null");
                else
                    return ret;
            }
        }
        
        public static string FilterName
        {
            get
            {
                var ret = ResourceManager.GetString("FilterName", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string FilterName is null");
                else
                    return ret;
            }
        }
        
        public static string TableViewFilterNameDescription
        {
            get
            {
                var ret = ResourceManager.GetString("TableViewFilterNameDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableViewFilterNameDescription is null");
                else
                    return ret;
            }
        }
        
        public static string GlobalCounterInitialValueDescription
        {
            get
            {
                var ret = ResourceManager.GetString("GlobalCounterInitialValueDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string GlobalCounterInitialValueDescription is null");
                else
                    return ret;
            }
        }
        
        public static string GroupOfElementsName
        {
            get
            {
                var ret = ResourceManager.GetString("GroupOfElementsName", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string GroupOfElementsName is null");
                else
                    return ret;
            }
        }
        
        public static string GroupOfElementsNameDescription
        {
            get
            {
                var ret = ResourceManager.GetString("GroupOfElementsNameDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string GroupOfElementsNameDescription is null");
                else
                    return ret;
            }
        }

        public static string ColumnsSortingOrderDescription
        {
            get
            {
                var ret = ResourceManager.GetString("ColumnsSortingOrderDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ColumnsSortingOrderDescription is null");
                else
                    return ret;
            }
        }

        public static string ComparisonOperatorDescription
        {
            get
            {
                var ret = ResourceManager.GetString("ComparisonOperatorDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ComparisonOperatorDescription is null");
                else
                    return ret;
            }
        }

        public static string GroupUpDescription
        {
            get
            {
                var ret = ResourceManager.GetString("GroupUpDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string GroupUpDescription is null");
                else
                    return ret;
            }
        }

        public static string InitialCounterValueDescription
        {
            get
            {
                var ret = ResourceManager.GetString("InitialCounterValueDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string InitialCounterValueDescription is null");
                else
                    return ret;
            }
        }
        
        public static string JoinTypeDescription
        {
            get
            {
                var ret = ResourceManager.GetString("JoinTypeDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string JoinTypeDescription is null");
                else
                    return ret;
            }
        }
        
        public static string MaskDescription
        {
            get
            {
                var ret = ResourceManager.GetString("MaskDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string MaskDescription is null");
                else
                    return ret;
            }
        }
        
        public static string PostsummationMaskDescription
        {
            get
            {
                var ret = ResourceManager.GetString("PostsummationMaskDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string PostsummationMaskDescription is null");
                else
                    return ret;
            }
        }
        
        public static string ReferenceValueDescription
        {
            get
            {
                var ret = ResourceManager.GetString("ReferenceValueDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ReferenceValueDescription is null");
                else
                    return ret;
            }
        }
        
        public static string SeparatorDescription
        {
            get
            {
                var ret = ResourceManager.GetString("SeparatorDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string SeparatorDescription is null");
                else
                    return ret;
            }
        }
        
        public static string SortingDescription
        {
            get
            {
                var ret = ResourceManager.GetString("SortingDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string SortingDescription is null");
                else
                    return ret;
            }
        }
        
        public static string SummationKindDescription
        {
            get
            {
                var ret = ResourceManager.GetString("SummationKindDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string SummationKindDescription is null");
                else
                    return ret;
            }
        }
        
        public static string InitialValueSettingMethod
        {
            get
            {
                var ret = ResourceManager.GetString("InitialValueSettingMethod", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string InitialValueSettingMethod is null");
                else
                    return ret;
            }
        }
        
        public static string StartOver
        {
            get
            {
                var ret = ResourceManager.GetString("StartOver", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string StartOver is null");
                else
                    return ret;
            }
        }
        
        public static string ContinuePrevious
        {
            get
            {
                var ret = ResourceManager.GetString("ContinuePrevious", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ContinuePrevious is null");
                else
                    return ret;
            }
        }
        
        public static string InitialValueSettingMethodDescription
        {
            get
            {
                var ret = ResourceManager.GetString("InitialValueSettingMethodDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string InitialValueSettingMethodDescription is null");
                else
                    return ret;
            }
        }
        
        public static string HideEmptyColumnsInEditor
        {
            get
            {
                var ret = ResourceManager.GetString("HideEmptyColumnsInEditor", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string HideEmptyColumnsInEditor is null");
                else
                    return ret;
            }
        }
        
        public static string ColumnsProperties
        {
            get
            {
                var ret = ResourceManager.GetString("ColumnsProperties", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ColumnsProperties is null");
                else
                    return ret;
            }
        }
        
        public static string ControlElementsFiltering
        {
            get
            {
                var ret = ResourceManager.GetString("ControlElementsFiltering", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ControlElementsFiltering is null");
                else
                    return ret;
            }
        }
        
        public static string TableViewContentControl
        {
            get
            {
                var ret = ResourceManager.GetString("TableViewContentControl", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableViewContentControl is null");
                else
                    return ret;
            }
        }
        
        public static string TableViewContentControlGroup
        {
            get
            {
                var ret = ResourceManager.GetString("TableViewContentControlGroup", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableViewContentControlGroup is null");
                else
                    return ret;
            }
        }
        
        public static string ControlElementsFilteringDescription
        {
            get
            {
                var ret = ResourceManager.GetString("ControlElementsFilteringDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ControlElementsFilteringDescription is null");
                else
                    return ret;
            }
        }

        public static string ProductCategoryHierarchyCatalogClarification
        {
            get
            {
                var ret = ResourceManager.GetString("ProductCategoryHierarchyCatalogClarification", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ProductCategoryHierarchyCatalogClarification is null");
                else
                    return ret;
            }
        }
        
        public static string HideEmptyColumnsInEditorDescription
        {
            get
            {
                var ret = ResourceManager.GetString("HideEmptyColumnsInEditorDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string HideEmptyColumnsInEditorDescription is null");
                else
                    return ret;
            }
        }

        public static string ElementContainsThisOption
        {
            get
            {
                var ret = ResourceManager.GetString("ElementContainsThisOption", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ElementContainsThisOption is null");
                else
                    return ret;
            }
        }
        
        public static string ElementDoesNotContainThisOption
        {
            get
            {
                var ret = ResourceManager.GetString("ElementDoesNotContainThisOption", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ElementDoesNotContainThisOption is null");
                else
                    return ret;
            }
        }

        public static string ImposedConditionDescription
        {
            get
            {
                var ret = ResourceManager.GetString("ImposedConditionDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ImposedConditionDescription is null");
                else
                    return ret;
            }
        }
        
        public static string ControlElementsDuplication
        {
            get
            {
                var ret = ResourceManager.GetString("ControlElementsDuplication", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ControlElementsDuplication is null");
                else
                    return ret;
            }
        }
        
        public static string ControlElementsDuplicationDescription
        {
            get
            {
                var ret = ResourceManager.GetString("ControlElementsDuplicationDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ControlElementsDuplicationDescription is null");
                else
                    return ret;
            }
        }
        
        public static string ImposedCondition
        {
            get
            {
                var ret = ResourceManager.GetString("ImposedCondition", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ImposedCondition is null");
                else
                    return ret;
            }
        }
        
        public static string FinalCondition
        {
            get
            {
                var ret = ResourceManager.GetString("FinalCondition", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string FinalCondition is null");
                else
                    return ret;
            }
        }
        
        public static string FinalConditionDescription
        {
            get
            {
                var ret = ResourceManager.GetString("FinalConditionDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string FinalConditionDescription is null");
                else
                    return ret;
            }
        }
        
        public static string TableViewPropertyFilterExpression
        {
            get
            {
                var ret = ResourceManager.GetString("TableViewPropertyFilterExpression", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableViewPropertyFilterExpression is null");
                else
                    return ret;
            }
        }
        
        public static string Expression
        {
            get
            {
                var ret = ResourceManager.GetString("Expression", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Expression is null");
                else
                    return ret;
            }
        }

        public static string FiltersByPropertyIds
        {
            get
            {
                var ret = ResourceManager.GetString("FiltersByPropertyIds", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string FiltersByPropertyIds is null");
                else
                    return ret;
            }
        }

        public static string DwgViewTemplate
        {
            get
            {
                var ret = ResourceManager.GetString("DwgViewTemplate", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DwgViewTemplate is null");
                else
                    return ret;
            }
        }

        public static string CurrentDwgViewTemplate
        {
            get
            {
                var ret = ResourceManager.GetString("CurrentDwgViewTemplate", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string CurrentDwgViewTemplate is null");
                else
                    return ret;
            }
        }

        public static string CurrentDwgTemplateId {
            get
            {
                var ret = ResourceManager.GetString("CurrentDwgTemplateId", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string CurrentDwgTemplateId is null");
                else
                    return ret;
            }
        }
        
        public static string CurrentDwgViewId {
            get
            {
                var ret = ResourceManager.GetString("CurrentDwgViewId", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string CurrentDwgViewId is null");
                else
                    return ret;
            }
        }

        public static string ProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplate
        {
            get
            {
                var ret = ResourceManager.GetString("ProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplate", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplate is null");
                else
                    return ret;
            }
        }
        
        public static string ProductInstanceExcludeFromApplyingLeadersByViewTemplate
        {
            get
            {
                var ret = ResourceManager.GetString("ProductInstanceExcludeFromApplyingLeadersByViewTemplate", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ProductInstanceExcludeFromApplyingLeadersByViewTemplate is null");
                else
                    return ret;
            }
        }

        public static string ProductInstanceUserDefinedLayer
        {
            get
            {
                var ret = ResourceManager.GetString("ProductInstanceUserDefinedLayer", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ProductInstanceUserDefinedLayer is null");
                else
                    return ret;
            }
        }

        public static string DwgViewTemplateFamilyFilter
        {
            get
            {
                var ret = ResourceManager.GetString("DwgViewTemplateFamilyFilter", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DwgViewTemplateFamilyFilter is null");
                else
                    return ret;
            }
        }
        
        public static string DwgViewTemplateGraphicalLayoutMatcher
        {
            get
            {
                var ret = ResourceManager.GetString("DwgViewTemplateGraphicalLayoutMatcher", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DwgViewTemplateGraphicalLayoutMatcher is null");
                else
                    return ret;
            }
        }
        
        public static string DwgViewTemplatePropertyFilter
        {
            get
            {
                var ret = ResourceManager.GetString("DwgViewTemplatePropertyFilter", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DwgViewTemplatePropertyFilter is null");
                else
                    return ret;
            }
        }

        public static string GraphicalLayoutId
        {
            get
            {
                var ret = ResourceManager.GetString("GraphicalLayoutId", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string GraphicalLayoutId is null");
                else
                    return ret;
            }
        }

        public static string DwgViewTemplateGraphicalLayout
        {
            get
            {
                var ret = ResourceManager.GetString("DwgViewTemplateGraphicalLayout", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DwgViewTemplateGraphicalLayout is null");
                else
                    return ret;
            }
        }
        
        public static string GraphicalLayoutKind
        {
            get
            {
                var ret = ResourceManager.GetString("GraphicalLayoutKind", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string GraphicalLayoutKind is null");
                else
                    return ret;
            }
        }

        public static string PointBased
        {
            get
            {
                var ret = ResourceManager.GetString("PointBased", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string PointBased is null");
                else
                    return ret;
            }
        }

        public static string Linear
        {
            get
            {
                var ret = ResourceManager.GetString("Linear", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Linear is null");
                else
                    return ret;
            }
        }
        
        public static string PropertyFilterConditions
        {
            get
            {
                var ret = ResourceManager.GetString("PropertyFilterConditions", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string PropertyFilterConditions is null");
                else
                    return ret;
            }
        }
        
        public static string DwgViewTemplateInstanceFilter
        {
            get
            {
                var ret = ResourceManager.GetString("DwgViewTemplateInstanceFilter", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DwgViewTemplateInstanceFilter is null");
                else
                    return ret;
            }
        }

        public static string GraphicalLayoutMatcherId
        {
            get
            {
                var ret = ResourceManager.GetString("GraphicalLayoutMatcherId", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string GraphicalLayoutMatcherId is null");
                else
                    return ret;
            }
        }

        public static string FilterByInstanceId
        {
            get
            {
                var ret = ResourceManager.GetString("FilterByInstanceId", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string FilterByInstanceId is null");
                else
                    return ret;
            }
        }

        public static string FamilyLocation
        {
            get
            {
                var ret = ResourceManager.GetString("FamilyLocation", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string FamilyLocation is null");
                else
                    return ret;
            }
        }
        
        public static string TableViewFamilyLocationDescription
        {
            get
            {
                var ret = ResourceManager.GetString("TableViewFamilyLocationDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableViewFamilyLocationDescription is null");
                else
                    return ret;
            }
        }
        
        public static string FamilyLocationLevel
        {
            get
            {
                var ret = ResourceManager.GetString("FamilyLocationLevel", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string FamilyLocationLevel is null");
                else
                    return ret;
            }
        }
        
        public static string FamilyLocationLevelDescription
        {
            get
            {
                var ret = ResourceManager.GetString("FamilyLocationLevelDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string FamilyLocationLevelDescription is null");
                else
                    return ret;
            }
        }
        
        public static string TableViewAbsenceFamilyLocationDescription
        {
            get
            {
                var ret = ResourceManager.GetString("TableViewAbsenceFamilyLocationDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableViewAbsenceFamilyLocationDescription is null");
                else
                    return ret;
            }
        }
        
        public static string AbsenceFamilyLocation
        {
            get
            {
                var ret = ResourceManager.GetString("AbsenceFamilyLocation", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string AbsenceFamilyLocation is null");
                else
                    return ret;
            }
        }
        
        public static string DwgViewTemplates
        {
            get
            {
                var ret = ResourceManager.GetString("DwgViewTemplates", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DwgViewTemplates is null");
                else
                    return ret;
            }
        }

        public static string Hidden
        {
            get
            {
                var ret = ResourceManager.GetString("Hidden", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Hidden is null");
                else
                    return ret;
            }
        }

        public static string IdOfBoundProductInstance
        {
            get
            {
                var ret = ResourceManager.GetString("IdOfBoundProductInstance", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string IdOfBoundProductInstance is null");
                else
                    return ret;
            }
        }

        public static string LeaderPositionBindingKind
        {
            get
            {
                var ret = ResourceManager.GetString("LeaderPositionBindingKind", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string LeaderPositionBindingKind is null");
                else
                    return ret;
            }
        }

        public static string LeaderDoesNotFollowObject
        {
            get
            {
                var ret = ResourceManager.GetString("LeaderDoesNotFollowObject", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string LeaderDoesNotFollowObject is null");
                else
                    return ret;
            }
        }

        public static string LeaderExtensionLineFollowsObject
        {
            get
            {
                var ret = ResourceManager.GetString("LeaderExtensionLineFollowsObject", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string LeaderExtensionLineFollowsObject is null");
                else
                    return ret;
            }
        }

        public static string WholeLeaderFollowsObject
        {
            get
            {
                var ret = ResourceManager.GetString("WholeLeaderFollowsObject", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string WholeLeaderFollowsObject is null");
                else
                    return ret;
            }
        }

        public static string DwgViewTemplateName
        {
            get
            {
                var ret = ResourceManager.GetString("DwgViewTemplateName", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DwgViewTemplateName is null");
                else
                    return ret;
            }
        }

        public static string ViewTemplate
        {
            get
            {
                var ret = ResourceManager.GetString("ViewTemplate", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ViewTemplate is null");
                else
                    return ret;
            }
        }

        public static string DwgViewTemplateNameDescription
        {
            get
            {
                var ret = ResourceManager.GetString("DwgViewTemplateNameDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DwgViewTemplateNameDescription is null");
                else
                    return ret;
            }
        }

        public static string GraphicalLayoutName
        {
            get
            {
                var ret = ResourceManager.GetString("GraphicalLayoutName", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string GraphicalLayoutName is null");
                else
                    return ret;
            }
        }

        public static string DwgViewTemplateFilterByFamily
        {
            get
            {
                var ret = ResourceManager.GetString("DwgViewTemplateFilterByFamily", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DwgViewTemplateFilterByFamily is null");
                else
                    return ret;
            }
        }

        public static string DwgViewTemplateFilterByProperty
        {
            get
            {
                var ret = ResourceManager.GetString("DwgViewTemplateFilterByProperty", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DwgViewTemplateFilterByProperty is null");
                else
                    return ret;
            }
        }

        public static string SerialNumber
        {
            get
            {
                var ret = ResourceManager.GetString("SerialNumber", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string SerialNumber is null");
                else
                    return ret;
            }
        }

        public static string LeaderType
        {
            get
            {
                var ret = ResourceManager.GetString("LeaderType", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string LeaderType is null");
                else
                    return ret;
            }
        }

        public static string LayerName
        {
            get
            {
                var ret = ResourceManager.GetString("LayerName", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string LayerName is null");
                else
                    return ret;
            }
        }

        public static string DwgViewTemplateFilterByReferencedObject
        {
            get
            {
                var ret = ResourceManager.GetString("DwgViewTemplateFilterByReferencedObject", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DwgViewTemplateFilterByReferencedObject is null");
                else
                    return ret;
            }
        }

        public static string FilterByFamily
        {
            get
            {
                var ret = ResourceManager.GetString("FilterByFamily", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string FilterByFamily is null");
                else
                    return ret;
            }
        }

        public static string ReferenceValueType
        {
            get
            {
                var ret = ResourceManager.GetString("ReferenceValueType", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ReferenceValueType is null");
                else
                    return ret;
            }
        }

        public static string IfcGlobalId
        {
            get
            {
                var ret = ResourceManager.GetString("IfcGlobalId", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string IfcGlobalId is null");
                else
                    return ret;
            }
        }

        public static string IfcCategory
        {
            get
            {
                var ret = ResourceManager.GetString("IfcCategory", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string IfcCategory is null");
                else
                    return ret;
            }
        }
        
        public static string DwgViewTemplateAbsenceFamilyLocationDescription
        {
            get
            {
                var ret = ResourceManager.GetString("DwgViewTemplateAbsenceFamilyLocationDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DwgViewTemplateAbsenceFamilyLocationDescription is null");
                else
                    return ret;
            }
        }
        
        public static string DwgViewTemplateFamilyLocationDescription
        {
            get
            {
                var ret = ResourceManager.GetString("DwgViewTemplateFamilyLocationDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DwgViewTemplateFamilyLocationDescription is null");
                else
                    return ret;
            }
        }

        public static string DwgViewTemplateFilterNameDescription
        {
            get
            {
                var ret = ResourceManager.GetString("DwgViewTemplateFilterNameDescription", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DwgViewTemplateFilterNameDescription is null");
                else
                    return ret;
            }
        }
        
        public static string IFCModelAggregatingProduct
        {
            get
            {
                var ret = ResourceManager.GetString("IFCModelAggregatingProduct", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string IFCModelAggregatingProduct is null");
                else
                    return ret;
            }
        }
        
        public static string IfcImportedComponentReference
        {
            get
            {
                var ret = ResourceManager.GetString("IfcImportedComponentReference", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string IfcImportedComponentReference is null");
                else
                    return ret;
            }
        }

        public static string IFCModelAggregatingProducts
        {
            get
            {
                var ret = ResourceManager.GetString("IFCModelAggregatingProducts", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string IFCModelAggregatingProducts is null");
                else
                    return ret;
            }
        }

        public static string ImportedComponentProperties
        {
            get
            {
                var ret = ResourceManager.GetString("ImportedComponentProperties", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ImportedComponentProperties is null");
                else
                    return ret;
            }
        }

        public static string ImportedComponentIfcGlobalId
        {
            get
            {
                var ret = ResourceManager.GetString("ImportedComponentIfcGlobalId", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ImportedComponentIfcGlobalId is null");
                else
                    return ret;
            }
        }

        public static string AggregatedIfcProjectId {
            get
            {
                var ret = ResourceManager.GetString("AggregatedIfcProjectId", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string AggregatedIfcProjectId is null");
                else
                    return ret;
            }
        }

        public static string IfcGraphics
        {
            get
            {
                var ret = ResourceManager.GetString("IfcGraphics", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string IfcGraphics is null");
                else
                    return ret;
            }
        }

        public static string IfcShellIndex
        {
            get
            {
                var ret = ResourceManager.GetString("IfcShellIndex", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string IfcShellIndex is null");
                else
                    return ret;
            }
        }

        public static string MergeAnonymousInstances
        {
            get
            {
                var ret = ResourceManager.GetString("MergeAnonymousInstances", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string MergeAnonymousInstances is null");
                else
                    return ret;
            }
        }
        
        public static string HideAuxiliaryGraphicsClarification
        {
            get
            {
                var ret = ResourceManager.GetString("HideAuxiliaryGraphicsClarification", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string HideAuxiliaryGraphicsClarification is null");
                else
                    return ret;
            }
        }
        
        public static string ViewCategoryHierarchyCatalogClarification
        {
            get
            {
                var ret = ResourceManager.GetString("ViewCategoryHierarchyCatalogClarification", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ViewCategoryHierarchyCatalogClarification is null");
                else
                    return ret;
            }
        }

        public static string ViewClipReferenceName
        {
            get
            {
                var ret = ResourceManager.GetString("ViewClipReferenceName", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ViewClipReferenceName is null");
                else
                    return ret;
            }
        }

        public static string SourceViewId
        {
            get
            {
                var ret = ResourceManager.GetString("SourceViewId", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string SourceViewId is null");
                else
                    return ret;
            }
        }

        public static string ContentTransformation
        {
            get
            {
                var ret = ResourceManager.GetString("ContentTransformation", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ContentTransformation is null");
                else
                    return ret;
            }
        }

        public static string BaseContour
        {
            get
            {
                var ret = ResourceManager.GetString("BaseContour", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string BaseContour is null");
                else
                    return ret;
            }
        }

        public static string InvalidViewClipReferenceLabel
        {
            get
            {
                var ret = ResourceManager.GetString("InvalidViewClipReferenceLabel", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string InvalidViewClipReferenceLabel is null");
                else
                    return ret;
            }
        }

        public static string CyclicViewClipReferenceLabel
        {
            get
            {
                var ret = ResourceManager.GetString("CyclicViewClipReferenceLabel", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string CyclicViewClipReferenceLabel is null");
                else
                    return ret;
            }
        }

        public static string NoDocumentColumnsTableReferenceLabel
        {
            get
            {
                var ret = ResourceManager.GetString("NoDocumentColumnsTableReferenceLabel", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string NoDocumentColumnsTableReferenceLabel is null");
                else
                    return ret;
            }
        }

        public static string TemplateNotCapturedTableReferenceLabel
        {
            get
            {
                var ret = ResourceManager.GetString("TemplateNotCapturedTableReferenceLabel", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TemplateNotCapturedTableReferenceLabel is null");
                else
                    return ret;
            }
        }

        public static string ProfileNotFoundTableReferenceLabel
        {
            get
            {
                var ret = ResourceManager.GetString("ProfileNotFoundTableReferenceLabel", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ProfileNotFoundTableReferenceLabel is null");
                else
                    return ret;
            }
        }

        public static string DocumentationRegisterNotInSetLabel
        {
            get
            {
                var ret = ResourceManager.GetString("DocumentationRegisterNotInSetLabel", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DocumentationRegisterNotInSetLabel is null");
                else
                    return ret;
            }
        }

        public static string DocumentationRegisterTemplateNotFoundLabel
        {
            get
            {
                var ret = ResourceManager.GetString("DocumentationRegisterTemplateNotFoundLabel", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DocumentationRegisterTemplateNotFoundLabel is null");
                else
                    return ret;
            }
        }

        public static string JointElementsSelectionProfiles
        {
            get
            {
                var ret = ResourceManager.GetString("JointElementsSelectionProfiles", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string JointElementsSelectionProfiles is null");
                else
                    return ret;
            }
        }

        public static string IfcMappingProfiles
        {
            get
            {
                var ret = ResourceManager.GetString("IfcMappingProfiles", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string IfcMappingProfiles is null");
                else
                    return ret;
            }
        }

        public static string Rooms
        {
            get
            {
                var ret = ResourceManager.GetString("Rooms", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Rooms is null");
                else
                    return ret;
            }
        }

        public static string Constructions
        {
            get
            {
                var ret = ResourceManager.GetString("Constructions", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Constructions is null");
                else
                    return ret;
            }
        }

        public static string BuildingConstructions
        {
            get
            {
                var ret = ResourceManager.GetString("BuildingConstructions", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string BuildingConstructions is null");
                else
                    return ret;
            }
        }

        public static string LevelConstructions
        {
            get
            {
                var ret = ResourceManager.GetString("LevelConstructions", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string LevelConstructions is null");
                else
                    return ret;
            }
        }

        public static string CustomConstructions
        {
            get
            {
                var ret = ResourceManager.GetString("CustomConstructions", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string CustomConstructions is null");
                else
                    return ret;
            }
        }

        public static string DocumentationRegisterTemplates
        {
            get
            {
                var ret = ResourceManager.GetString("DocumentationRegisterTemplates", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DocumentationRegisterTemplates is null");
                else
                    return ret;
            }
        }

        public static string StampTemplates
        {
            get
            {
                var ret = ResourceManager.GetString("StampTemplates", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string StampTemplates is null");
                else
                    return ret;
            }
        }

        public static string ClipContourTooFewVertices {
            get
            {
                var ret = ResourceManager.GetString("ClipContourTooFewVertices", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ClipContourTooFewVertices is null");
                else
                    return ret;
            }
        }

        public static string ClipContourZeroLengthEdge
        {
            get
            {
                var ret = ResourceManager.GetString("ClipContourZeroLengthEdge", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ClipContourZeroLengthEdge is null");
                else
                    return ret;
            }
        }

        public static string ClipContourSelfIntersecting
        {
            get
            {
                var ret = ResourceManager.GetString("ClipContourSelfIntersecting", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ClipContourSelfIntersecting is null");
                else
                    return ret;
            }
        }

        public static string ClipContourDegenerate
        {
            get
            {
                var ret = ResourceManager.GetString("ClipContourDegenerate", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ClipContourDegenerate is null");
                else
                    return ret;
            }
        }

        public static string TablePageMode
        {
            get
            {
                var ret = ResourceManager.GetString("TablePageMode", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TablePageMode is null");
                else
                    return ret;
            }
        }

        public static string TablePageModeSingle
        {
            get
            {
                var ret = ResourceManager.GetString("TablePageModeSingle", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TablePageModeSingle is null");
                else
                    return ret;
            }
        }

        public static string TablePageModeByRowCount
        {
            get
            {
                var ret = ResourceManager.GetString("TablePageModeByRowCount", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TablePageModeByRowCount is null");
                else
                    return ret;
            }
        }

        public static string TablePageModeByHeight
        {
            get
            {
                var ret = ResourceManager.GetString("TablePageModeByHeight", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TablePageModeByHeight is null");
                else
                    return ret;
            }
        }

        public static string TableReferenceName
        {
            get
            {
                var ret = ResourceManager.GetString("TableReferenceName", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableReferenceName is null");
                else
                    return ret;
            }
        }

        public static string TablePageMaxRows {
            get
            {
                var ret = ResourceManager.GetString("TablePageMaxRows", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TablePageMaxRows is null");
                else
                    return ret;
            }
        }

        public static string TablePageMaxHeight
        {
            get
            {
                var ret = ResourceManager.GetString("TablePageMaxHeight", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TablePageMaxHeight is null");
                else
                    return ret;
            }
        }

        public static string DocumentationSet {
            get
            {
                var ret = ResourceManager.GetString("DocumentationSet", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DocumentationSet is null");
                else
                    return ret;
            }
        }

        public static string GenericDocumentationSheet
        {
            get
            {
                var ret = ResourceManager.GetString("GenericDocumentationSheet", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string GenericDocumentationSheet is null");
                else
                    return ret;
            }
        }

        public static string DocumentationSets
        {
            get
            {
                var ret = ResourceManager.GetString("DocumentationSets", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DocumentationSets is null");
                else
                    return ret;
            }
        }

        public static string DocumentationSetCounters
        {
            get
            {
                var ret = ResourceManager.GetString("DocumentationSetCounters", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DocumentationSetCounters is null");
                else
                    return ret;
            }
        }

        public static string SheetCount
        {
            get
            {
                var ret = ResourceManager.GetString("SheetCount", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string SheetCount is null");
                else
                    return ret;
            }
        }

        public static string DocumentationProject
        {
            get
            {
                var ret = ResourceManager.GetString("DocumentationProject", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DocumentationProject is null");
                else
                    return ret;
            }
        }

        public static string ProjectCode
        {
            get
            {
                var ret = ResourceManager.GetString("ProjectCode", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ProjectCode is null");
                else
                    return ret;
            }
        }

        public static string MainDocumentationSet
        {
            get
            {
                var ret = ResourceManager.GetString("MainDocumentationSet", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string MainDocumentationSet is null");
                else
                    return ret;
            }
        }

        public static string Mark
        {
            get
            {
                var ret = ResourceManager.GetString("Mark", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Mark is null");
                else
                    return ret;
            }
        }

        public static string Designation
        {
            get
            {
                var ret = ResourceManager.GetString("Designation", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Designation is null");
                else
                    return ret;
            }
        }

        public static string DocumentationProjects
        {
            get
            {
                var ret = ResourceManager.GetString("DocumentationProjects", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DocumentationProjects is null");
                else
                    return ret;
            }
        }

        public static string MainSetSheet
        {
            get
            {
                var ret = ResourceManager.GetString("MainSetSheet", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string MainSetSheet is null");
                else
                    return ret;
            }
        }

        public static string MainSetDocument
        {
            get
            {
                var ret = ResourceManager.GetString("MainSetDocument", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string MainSetDocument is null");
                else
                    return ret;
            }
        }

        public static string AttachedDocument
        {
            get
            {
                var ret = ResourceManager.GetString("AttachedDocument", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string AttachedDocument is null");
                else
                    return ret;
            }
        }

        public static string SheetTitle
        {
            get
            {
                var ret = ResourceManager.GetString("SheetTitle", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string SheetTitle is null");
                else
                    return ret;
            }
        }

        public static string DocumentTitle
        {
            get
            {
                var ret = ResourceManager.GetString("DocumentTitle", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DocumentTitle is null");
                else
                    return ret;
            }
        }

        public static string AttachedDocumentTitle
        {
            get
            {
                var ret = ResourceManager.GetString("AttachedDocumentTitle", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string AttachedDocumentTitle is null");
                else
                    return ret;
            }
        }

        public static string DocumentTypeCode
        {
            get
            {
                var ret = ResourceManager.GetString("DocumentTypeCode", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DocumentTypeCode is null");
                else
                    return ret;
            }
        }

        public static string Note
        {
            get
            {
                var ret = ResourceManager.GetString("Note", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Note is null");
                else
                    return ret;
            }
        }

        public static string ReferenceDocument
        {
            get
            {
                var ret = ResourceManager.GetString("ReferenceDocument", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ReferenceDocument is null");
                else
                    return ret;
            }
        }

        public static string ReferenceDocumentTitle
        {
            get
            {
                var ret = ResourceManager.GetString("ReferenceDocumentTitle", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ReferenceDocumentTitle is null");
                else
                    return ret;
            }
        }

        public static string Link
        {
            get
            {
                var ret = ResourceManager.GetString("Link", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Link is null");
                else
                    return ret;
            }
        }

        public static string TableSectionKind
        {
            get
            {
                var ret = ResourceManager.GetString("TableSectionKind", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableSectionKind is null");
                else
                    return ret;
            }
        }

        public static string TableSectionKindHeader
        {
            get
            {
                var ret = ResourceManager.GetString("TableSectionKindHeader", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableSectionKindHeader is null");
                else
                    return ret;
            }
        }

        public static string TableSectionKindHeaderFirst
        {
            get
            {
                var ret = ResourceManager.GetString("TableSectionKindHeaderFirst", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableSectionKindHeaderFirst is null");
                else
                    return ret;
            }
        }

        public static string TableSectionKindHeaderMiddle
        {
            get
            {
                var ret = ResourceManager.GetString("TableSectionKindHeaderMiddle", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableSectionKindHeaderMiddle is null");
                else
                    return ret;
            }
        }

        public static string TableSectionKindHeaderLast
        {
            get
            {
                var ret = ResourceManager.GetString("TableSectionKindHeaderLast", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableSectionKindHeaderLast is null");
                else
                    return ret;
            }
        }

        public static string TableSectionKindData
        {
            get
            {
                var ret = ResourceManager.GetString("TableSectionKindData", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableSectionKindData is null");
                else
                    return ret;
            }
        }

        public static string TableSectionKindFooter
        {
            get
            {
                var ret = ResourceManager.GetString("TableSectionKindFooter", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableSectionKindFooter is null");
                else
                    return ret;
            }
        }

        public static string TableSectionKindFooterFirst
        {
            get
            {
                var ret = ResourceManager.GetString("TableSectionKindFooterFirst", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableSectionKindFooterFirst is null");
                else
                    return ret;
            }
        }
        
        public static string TableSectionKindFooterMiddle
        {
            get
            {
                var ret = ResourceManager.GetString("TableSectionKindFooterMiddle", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableSectionKindFooterMiddle is null");
                else
                    return ret;
            }
        }
        
        public static string TableSectionKindFooterLast
        {
            get
            {
                var ret = ResourceManager.GetString("TableSectionKindFooterLast", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableSectionKindFooterLast is null");
                else
                    return ret;
            }
        }

        public static string TableTemplate
        {
            get
            {
                var ret = ResourceManager.GetString("TableTemplate", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableTemplate is null");
                else
                    return ret;
            }
        }

        public static string TableTemplateColumn
        {
            get
            {
                var ret = ResourceManager.GetString("TableTemplateColumn", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableTemplateColumn is null");
                else
                    return ret;
            }
        }

        public static string TableTemplateRow
        {
            get
            {
                var ret = ResourceManager.GetString("TableTemplateRow", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableTemplateRow is null");
                else
                    return ret;
            }
        }

        public static string TableTemplateCell
        {
            get
            {
                var ret = ResourceManager.GetString("TableTemplateCell", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableTemplateCell is null");
                else
                    return ret;
            }
        }

        public static string TableTemplateMergedRegion
        {
            get
            {
                var ret = ResourceManager.GetString("TableTemplateMergedRegion", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableTemplateMergedRegion is null");
                else
                    return ret;
            }
        }

        public static string TableTemplateTextStyle
        {
            get
            {
                var ret = ResourceManager.GetString("TableTemplateTextStyle", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableTemplateTextStyle is null");
                else
                    return ret;
            }
        }
        
        public static string StyleOverride
        {
            get
            {
                var ret = ResourceManager.GetString("StyleOverride", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string StyleOverride is null");
                else
                    return ret;
            }
        }

        public static string RowIndex
        {
            get
            {
                var ret = ResourceManager.GetString("RowIndex", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string RowIndex is null");
                else
                    return ret;
            }
        }

        public static string ColumnIndex
        {
            get
            {
                var ret = ResourceManager.GetString("ColumnIndex", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ColumnIndex is null");
                else
                    return ret;
            }
        }

        public static string Top
        {
            get
            {
                var ret = ResourceManager.GetString("Top", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Top is null");
                else
                    return ret;
            }
        }

        public static string Bottom
        {
            get
            {
                var ret = ResourceManager.GetString("Bottom", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Bottom is null");
                else
                    return ret;
            }
        }

        public static string StyleName
        {
            get
            {
                var ret = ResourceManager.GetString("StyleName", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string StyleName is null");
                else
                    return ret;
            }
        }

        public static string FontFileName
        {
            get
            {
                var ret = ResourceManager.GetString("FontFileName", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string FontFileName is null");
                else
                    return ret;
            }
        }

        public static string Bold
        {
            get
            {
                var ret = ResourceManager.GetString("Bold", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Bold is null");
                else
                    return ret;
            }
        }

        public static string Italic
        {
            get
            {
                var ret = ResourceManager.GetString("Italic", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Italic is null");
                else
                    return ret;
            }
        }

        public static string TrueTypeFontName
        {
            get
            {
                var ret = ResourceManager.GetString("TrueTypeFontName", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TrueTypeFontName is null");
                else
                    return ret;
            }
        }

        public static string Charset
        {
            get
            {
                var ret = ResourceManager.GetString("Charset", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Charset is null");
                else
                    return ret;
            }
        }

        public static string FontPitch
        {
            get
            {
                var ret = ResourceManager.GetString("FontPitch", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string FontPitch is null");
                else
                    return ret;
            }
        }

        public static string FontFamily
        {
            get
            {
                var ret = ResourceManager.GetString("FontFamily", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string FontFamily is null");
                else
                    return ret;
            }
        }

        public static string ObliquingAngle
        {
            get
            {
                var ret = ResourceManager.GetString("ObliquingAngle", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ObliquingAngle is null");
                else
                    return ret;
            }
        }

        public static string BigFontFileName
        {
            get
            {
                var ret = ResourceManager.GetString("BigFontFileName", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string BigFontFileName is null");
                else
                    return ret;
            }
        }

        public static string XScale
        {
            get
            {
                var ret = ResourceManager.GetString("XScale", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string XScale is null");
                else
                    return ret;
            }
        }

        public static string DefaultCellStyle
        {
            get
            {
                var ret = ResourceManager.GetString("DefaultCellStyle", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DefaultCellStyle is null");
                else
                    return ret;
            }
        }

        public static string TableRowsBottomToTop
        {
            get
            {
                var ret = ResourceManager.GetString("TableRowsBottomToTop", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string TableRowsBottomToTop is null");
                else
                    return ret;
            }
        }

        public static string SectionIndex
        {
            get
            {
                var ret = ResourceManager.GetString("SectionIndex", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string SectionIndex is null");
                else
                    return ret;
            }
        }
        
        public static string SectionKind
        {
            get
            {
                var ret = ResourceManager.GetString("SectionKind", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string SectionKind is null");
                else
                    return ret;
            }
        }

        public static string ProjectEnterpriseName
        {
            get
            {
                var ret = ResourceManager.GetString("ProjectEnterpriseName", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ProjectEnterpriseName is null");
                else
                    return ret;
            }
        }

        public static string ProjectBuildingName
        {
            get
            {
                var ret = ResourceManager.GetString("ProjectBuildingName", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ProjectBuildingName is null");
                else
                    return ret;
            }
        }

        public static string ProjectStage
        {
            get
            {
                var ret = ResourceManager.GetString("ProjectStage", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ProjectStage is null");
                else
                    return ret;
            }
        }

        public static string ProjectDeveloperOrganization
        {
            get
            {
                var ret = ResourceManager.GetString("ProjectDeveloperOrganization", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ProjectDeveloperOrganization is null");
                else
                    return ret;
            }
        }

        public static string ProjectCustomer
        {
            get
            {
                var ret = ResourceManager.GetString("ProjectCustomer", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ProjectCustomer is null");
                else
                    return ret;
            }
        }

        public static string ChangeEntryKind
        {
            get
            {
                var ret = ResourceManager.GetString("ChangeEntryKind", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ChangeEntryKind is null");
                else
                    return ret;
            }
        }

        public static string ChangeEntryKindNone
        {
            get
            {
                var ret = ResourceManager.GetString("ChangeEntryKindNone", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ChangeEntryKindNone is null");
                else
                    return ret;
            }
        }

        public static string ChangeEntryKindReplacement
        {
            get
            {
                var ret = ResourceManager.GetString("ChangeEntryKindReplacement", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ChangeEntryKindReplacement is null");
                else
                    return ret;
            }
        }

        public static string ChangeEntryKindNew
        {
            get
            {
                var ret = ResourceManager.GetString("ChangeEntryKindNew", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ChangeEntryKindNew is null");
                else
                    return ret;
            }
        }

        public static string ProjectParticipant1
        {
            get
            {
                var ret = ResourceManager.GetString("ProjectParticipant1", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ProjectParticipant1 is null");
                else
                    return ret;
            }
        }

        public static string ProjectParticipant2
        {
            get
            {
                var ret = ResourceManager.GetString("ProjectParticipant2", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ProjectParticipant2 is null");
                else
                    return ret;
            }
        }

        public static string ProjectParticipant3
        {
            get
            {
                var ret = ResourceManager.GetString("ProjectParticipant3", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ProjectParticipant3 is null");
                else
                    return ret;
            }
        }

        public static string ProjectParticipant4
        {
            get
            {
                var ret = ResourceManager.GetString("ProjectParticipant4", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ProjectParticipant4 is null");
                else
                    return ret;
            }
        }

        public static string ProjectParticipant5
        {
            get
            {
                var ret = ResourceManager.GetString("ProjectParticipant5", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ProjectParticipant5 is null");
                else
                    return ret;
            }
        }

        public static string ProjectParticipant6
        {
            get
            {
                var ret = ResourceManager.GetString("ProjectParticipant6", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ProjectParticipant6 is null");
                else
                    return ret;
            }
        }

        public static string Change1
        {
            get
            {
                var ret = ResourceManager.GetString("Change1", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Change1 is null");
                else
                    return ret;
            }
        }

        public static string Change2
        {
            get
            {
                var ret = ResourceManager.GetString("Change2", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Change2 is null");
                else
                    return ret;
            }
        }

        public static string Change3
        {
            get
            {
                var ret = ResourceManager.GetString("Change3", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Change3 is null");
                else
                    return ret;
            }
        }

        public static string Change4
        {
            get
            {
                var ret = ResourceManager.GetString("Change4", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Change4 is null");
                else
                    return ret;
            }
        }

        public static string Approver1
        {
            get
            {
                var ret = ResourceManager.GetString("Approver1", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Approver1 is null");
                else
                    return ret;
            }
        }

        public static string Approver2
        {
            get
            {
                var ret = ResourceManager.GetString("Approver2", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Approver2 is null");
                else
                    return ret;
            }
        }

        public static string Approver3
        {
            get
            {
                var ret = ResourceManager.GetString("Approver3", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Approver3 is null");
                else
                    return ret;
            }
        }

        public static string Approver4
        {
            get
            {
                var ret = ResourceManager.GetString("Approver4", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Approver4 is null");
                else
                    return ret;
            }
        }

        public static string WorkType
        {
            get
            {
                var ret = ResourceManager.GetString("WorkType", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string WorkType is null");
                else
                    return ret;
            }
        }

        public static string Surname
        {
            get
            {
                var ret = ResourceManager.GetString("Surname", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Surname is null");
                else
                    return ret;
            }
        }

        public static string Date
        {
            get
            {
                var ret = ResourceManager.GetString("Date", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string Date is null");
                else
                    return ret;
            }
        }

        public static string ChangeNumber
        {
            get
            {
                var ret = ResourceManager.GetString("ChangeNumber", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ChangeNumber is null");
                else
                    return ret;
            }
        }

        public static string ChangeSectionCount
        {
            get
            {
                var ret = ResourceManager.GetString("ChangeSectionCount", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ChangeSectionCount is null");
                else
                    return ret;
            }
        }

        public static string PermitDesignation
        {
            get
            {
                var ret = ResourceManager.GetString("PermitDesignation", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string PermitDesignation is null");
                else
                    return ret;
            }
        }

        public static string JobPosition
        {
            get
            {
                var ret = ResourceManager.GetString("JobPosition", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string JobPosition is null");
                else
                    return ret;
            }
        }

        public static string SheetNumber
        {
            get
            {
                var ret = ResourceManager.GetString("SheetNumber", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string SheetNumber is null");
                else
                    return ret;
            }
        }

        public static string DocumentNumber
        {
            get
            {
                var ret = ResourceManager.GetString("DocumentNumber", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DocumentNumber is null");
                else
                    return ret;
            }
        }

        public static string SheetNumbering
        {
            get
            {
                var ret = ResourceManager.GetString("SheetNumbering", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string SheetNumbering is null");
                else
                    return ret;
            }
        }

        public static string AutoNumberKey
        {
            get
            {
                var ret = ResourceManager.GetString("AutoNumberKey", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string AutoNumberKey is null");
                else
                    return ret;
            }
        }

        public static string ManualSheetNumber
        {
            get
            {
                var ret = ResourceManager.GetString("ManualSheetNumber", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ManualSheetNumber is null");
                else
                    return ret;
            }
        }

        public static string DocumentationSetViewPosition
        {
            get
            {
                var ret = ResourceManager.GetString("DocumentationSetViewPosition", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DocumentationSetViewPosition is null");
                else
                    return ret;
            }
        }

        public static string DocumentationSetAutoNumbers
        {
            get
            {
                var ret = ResourceManager.GetString("DocumentationSetAutoNumbers", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DocumentationSetAutoNumbers is null");
                else
                    return ret;
            }
        }
        public static string DocumentationRegister
        {
            get
            {
                var ret = ResourceManager.GetString("DocumentationRegister", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string DocumentationRegister is null");
                else
                    return ret;
            }
        }

        public static string WorkingDrawingsRegister
        {
            get
            {
                var ret = ResourceManager.GetString("WorkingDrawingsRegister", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string WorkingDrawingsRegister is null");
                else
                    return ret;
            }
        }

        public static string ReferenceAndAttachedDocumentsRegister
        {
            get
            {
                var ret = ResourceManager.GetString("ReferenceAndAttachedDocumentsRegister", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ReferenceAndAttachedDocumentsRegister is null");
                else
                    return ret;
            }
        }

        public static string ProjectStageInWords
        {
            get
            {
                var ret = ResourceManager.GetString("ProjectStageInWords", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ProjectStageInWords is null");
                else
                    return ret;
            }
        }

        public static string ReferenceDocumentsSectionTitle
        {
            get
            {
                var ret = ResourceManager.GetString("ReferenceDocumentsSectionTitle", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string ReferenceDocumentsSectionTitle is null");
                else
                    return ret;
            }
        }

        public static string AttachedDocumentsSectionTitle
        {
            get
            {
                var ret = ResourceManager.GetString("AttachedDocumentsSectionTitle", resourceCulture);
                if (ret is null)
                    throw new NullReferenceException("Resource string AttachedDocumentsSectionTitle is null");
                else
                    return ret;
            }
        }
    }
}
