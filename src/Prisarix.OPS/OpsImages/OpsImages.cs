namespace Prisarix.OPS.OpsImages
{
    /// <summary>
    /// Изображения записей и команд библиотеки OPS (ключи значков дерева и меню).
    /// </summary>
    public enum OpsImages
    {
        /// <summary>Значок «ANY»</summary>
        ANY,
        /// <summary>Значок «Bus»</summary>
        Bus,
        /// <summary>Значок «CAMERA_VIDEOSURVEILLANCE»</summary>
        CAMERA_VIDEOSURVEILLANCE,
        /// <summary>Значок «Commutator»</summary>
        Commutator,
        /// <summary>Значок «DeviceAdd»</summary>
        DeviceAdd,
        /// <summary>Значок «FIRE»</summary>
        FIRE,
        /// <summary>Значок «FIRE_SECURITY»</summary>
        FIRE_SECURITY,
        /// <summary>Значок «FireLinearSensor»</summary>
        FireLinearSensor,
        /// <summary>Значок «FirePointSensor»</summary>
        FirePointSensor,
        /// <summary>Значок «FirePointSensorButton»</summary>
        FirePointSensorButton,
        /// <summary>Значок «FirePointSensorFire»</summary>
        FirePointSensorFire,
        /// <summary>Значок «FirePointSensorSmoke»</summary>
        FirePointSensorSmoke,
        /// <summary>Значок «Mux»</summary>
        Mux,
        /// <summary>Значок «NOTIFY»</summary>
        NOTIFY,
        /// <summary>Значок «NormallyClosedButton»</summary>
        NormallyClosedButton,
        /// <summary>Значок «OPS_Box»</summary>
        OPS_Box,
        /// <summary>Значок «OPS_Controller»</summary>
        OPS_Controller,
        /// <summary>Значок «OPS_EndDevice»</summary>
        OPS_EndDevice,
        /// <summary>Значок «OpsObjectExecutive»</summary>
        OpsObjectExecutive,
        /// <summary>Значок «Quadrator»</summary>
        Quadrator,
        /// <summary>Значок «SCA»</summary>
        SCA,
        /// <summary>Значок «Socket»</summary>
        Socket,
        /// <summary>Значок «TECHNIC»</summary>
        TECHNIC,
        /// <summary>Значок «VideoSplitter»</summary>
        VideoSplitter,
        /// <summary>Значок оповещателя</summary>
        AnnunciatorImage,
        /// <summary>Значок зонного корпуса</summary>
        ЗонныйПроектКорпус,
        /// <summary>Значок источника питания</summary>
        ИсточникПитания,
        /// <summary>Значок «Датчик»</summary>
        Датчик,
        /// <summary>Значок «МодульВводаВывода»</summary>
        МодульВводаВывода,
        /// <summary>Значок «ПеречеьСвязейЭкземпляра»</summary>
        ПеречеьСвязейЭкземпляра,
        /// <summary>Значок «СекцияПанели»</summary>
        СекцияПанели
    }
}
