using Eldeza.DataEnum;
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData.Resources;


namespace Eldeza.CommonValueObjects.Editors

{
    /// <summary>Defines available Camera's direction values</summary>
    [LocalizeEnum(typeof(Strings), nameof(Strings.CameraDirection))]
    [DataEnum("{FD3F743B-3836-45FF-B8EA-55DE4910AAFF}")]
    public enum CameraDirection
    {
        /// <summary>View on an object from above</summary>
        [DataEnumConstantName(0)]
        [LocalizeEnumMember(nameof(Strings.TopView))]
        TopView,

        /// <summary>View on an object from below</summary>
        [DataEnumConstantName(1)]
        [LocalizeEnumMember(nameof(Strings.BottomView))]
        BottomView,

        /// <summary>View on an object from the left</summary>
        [DataEnumConstantName(2)]
        [LocalizeEnumMember(nameof(Strings.LeftView))]
        LeftView,

        /// <summary>View on an object from the right</summary>
        [DataEnumConstantName(3)]
        [LocalizeEnumMember(nameof(Strings.RightView))]
        RightView,

        /// <summary>View on an object from the front</summary>
        [DataEnumConstantName(4)]
        [LocalizeEnumMember(nameof(Strings.FrontView))]
        FrontView,

        /// <summary>View on an object from the back</summary>
        [DataEnumConstantName(5)]
        [LocalizeEnumMember(nameof(Strings.BackView))]
        BackView,

        /// <summary>Isometric view to an object from the south-east direction</summary>
        [DataEnumConstantName(6)]
        [LocalizeEnumMember(nameof(Strings.SEIsometricView))]
        SEIsometricView,

        /// <summary>Isometric view to an object from the south-west direction</summary>
        [DataEnumConstantName(7)]
        [LocalizeEnumMember(nameof(Strings.SWIsometricView))]
        SWIsometricView,

        /// <summary>Isometric view to an object from the north-west direction</summary>
        [DataEnumConstantName(8)]
        [LocalizeEnumMember(nameof(Strings.NWIsometricView))]
        NWIsometricView,

        /// <summary>Isometric view to an object from the north-east direction</summary>
        [DataEnumConstantName(9)]
        [LocalizeEnumMember(nameof(Strings.NEIsometricView))]
        NEIsometricView,

        /// <summary>
        /// Isometric view to an object from a custom assigned direction.
        /// </summary>
        [DataEnumConstantName(10)]
        [LocalizeEnumMember(nameof(Strings.CustomIsometricView))]
        CustomIsometricView,
    }
}
