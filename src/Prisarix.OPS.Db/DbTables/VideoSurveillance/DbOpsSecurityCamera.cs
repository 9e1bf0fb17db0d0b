/*
 * Models a video-surveillance camera as a serializable current-consuming device, kept out of the
 * PLC and IO applications. It stores the camera type, device type, video-matrix parameters,
 * resolution, and PoE support and consumption, and it reports a fixed camera image. The
 * focal-distance setters keep the minimum not above the maximum by moving the other field, and the
 * resolution setter rejects negative values. IsComplexCamera compares CameraType with the same
 * enum member that the attribute names as its default.
 */
using System;
using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.DbTables.VideoSurveillance.PropertyVisible;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Db.Interfaces;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;
using Prisarix.Utils;

namespace Prisarix.OPS.Db.DbTables.VideoSurveillance
{
    /// <summary>
    /// Видеокамера системы видеонаблюдения.
    /// </summary>
    [ItemSerializable]
    [DataType(Name = "DbSecurityCamera",
        Text = ObjectLibOpsLocalizationDictionary.ID_COMPONENT_CAMERA,
        Category = ObjectLibOpsLocalizationDictionary.ID_CATEGORY_ITEMS,
        ExceptApplication = new[] {ApplicationTypeEnum.PLC, ApplicationTypeEnum.IO})]
    public sealed class DbOpsSecurityCamera : DbOpsCurrentDevice, IDbOpsSecurityCamera, IDbPoeSupportDevice
    {
        // These field initializers match the DefaultValue of 1 and 380 declared on the properties,
        // so a new camera starts in line with those defaults, with the minimum equal to the
        // maximum.
        private double _minFocalDistance = 1D;
        private int _resolution = 380;
        private double _maxFocalDistance = 1D;

        /// <inheritdoc />
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // The property is static and shared across instances; each call overwrites the
            // previous reference.
            EmptyObjRef = emptyObject;
        }

        /// <summary>
        /// Ссылка на базовый объект-пустышку.
        /// </summary>
        public static IDbObject? EmptyObjRef { get; private set; }

        /// <summary>
        /// Тип видеокамеры.
        /// </summary>
        [PropertyOrder(200)]
        [DataFieldPrimitive(Name = "CameraType", Text = ObjectLibOpsLocalizationDictionary.ID_PROP_CAMERA_TYPE,
            Category = PlatformLocalizationDictionary.CATEGORY_PARAMETERS,
            DefaultValue = OpsCameraTypeEnum.COMLEX)]
        public OpsCameraTypeEnum CameraType { get; set; }

        /// <summary>
        /// Минимальное фокусное расстояние.
        /// </summary>
        [PropertyOrder(202)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.CameraTypeIsMonoblock))]
        [DataFieldPrimitive(Name = "MinFocalDistance", Text = ObjectLibOpsLocalizationDictionary.NID_MIN_FOCAL_DISTANCE,
            Category = PlatformLocalizationDictionary.CATEGORY_PARAMETERS,
            DefaultValue = 1D)]
        public double MinFocalDistance
        {
            get
            {
                return _minFocalDistance;
            }

            set
            {
                // Zero and negative minimums are ignored without any error.
                if (value <= 0)
                {
                    return;
                }

                // Raising the minimum past the maximum lifts the maximum too. Example: from the
                // defaults of min 1 and max 1, setting min to 4 gives min 4 and max 4.
                if (value > _maxFocalDistance)
                {
                    _maxFocalDistance = value;
                }
                _minFocalDistance = value;
            }
        }

        /// <summary>
        /// Максимальное фокусное расстояние
        /// </summary>
        [PropertyOrder(203)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.CameraTypeIsMonoblock))]
        [DataFieldPrimitive(Name = "FocalDistance", Text = ObjectLibOpsLocalizationDictionary.NID_MAX_FOCAL_DISTANIE,
            Category = PlatformLocalizationDictionary.CATEGORY_PARAMETERS,
            DefaultValue = 1D)]
        public double MaxFocalDistance
        {
            get
            {
                return _maxFocalDistance;
            }

            set
            {
                // Unlike the lens class, this setter also rejects 0, so neither focal value can
                // become 0 or negative.
                if (value <= 0)
                {
                    return;
                }

                // Lowering the maximum below the minimum drags the minimum down. Example: with min
                // 4 and max 8, setting max to 2 gives min 2 and max 2.
                if (value < _minFocalDistance)
                {
                    _minFocalDistance = value;
                }

                // Because each setter moves the other field, the last of two conflicting writes
                // decides both values. Setting min to 5 and then max to 3 leaves both at 3.
                _maxFocalDistance = value;
            }
        }       

        /// <summary>
        /// Тип данного устройства.
        /// </summary>
        [PropertyOrder(199)]
        [DataFieldParent(Name = "TrainType", Text = PlatformLocalizationDictionary.ID_PROP_DEVICETYPE,
            Category = PlatformLocalizationDictionary.CATEGORY_PARAMETERS)]
        public DbOpsDeviceType? DeviceType { get; set; }

        /// <summary>
        /// Разрешение.
        /// </summary>
        [PropertyOrder(190)]
        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.ID_PROP_RESOLUTION,
            Category = PlatformLocalizationDictionary.CATEGORY_PARAMETERS,
            DefaultValue = 380)]
        public int Resolution
        {
            get { return _resolution; }
            set
            {
                // A negative resolution is dropped and the old value is kept, while 0 is accepted.
                if (value < 0)
                {
                    return;
                }
                _resolution = value;
            }
        }

        // Returns true only when CameraType is COMLEX, the member the attribute declares as the
        // default.
        public bool IsComplexCamera()
        {
            return CameraType == OpsCameraTypeEnum.COMLEX;
        }

        /// <inheritdoc />
        public override IEnumerable<Enum> Images => new List<Enum> { OpsImages.OpsImages.CAMERA_VIDEOSURVEILLANCE };

        /// <summary>
        /// Параметры видеоматрицы.
        /// </summary>
        [PropertyOrder(194)]
        [DataFieldParent(Text = ObjectLibOpsLocalizationDictionary.ID_PROP_VIDEONORMS_MATRIX_PARAMETERS,
                Category = PlatformLocalizationDictionary.CATEGORY_PARAMETERS)]
        public DbOpsVideoMatrixParameters? MatrixParameters { get; set; }

        /// <summary>
        /// Поддержка PoE.
        /// </summary>
        [PropertyOrder(306)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.NID_DEVICE_POE_SUPPORTED, Category = ObjectLibOpsLocalizationDictionary.CATEGORY_OTHERPROPERTIES)]
        public bool IsPoE { get; set; }

        /// <summary>
        /// Потребление по питанию PoE.
        /// </summary>
        [PropertyOrder(307)]
        [DynamicPropertyFilter(typeof(DbDevices.PropertyVisible.PropertyVisible.DeviceHasPoe))]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.NID_DEVICE_POE_POTREBLENIE, Category = ObjectLibOpsLocalizationDictionary.CATEGORY_OTHERPROPERTIES)]
        public double PoePower { get; set; }
    }
}
