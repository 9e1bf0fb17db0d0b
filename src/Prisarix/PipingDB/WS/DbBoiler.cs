/*
 * Describes a boiler database type that records the shared empty object its references fall back
 * on and keeps a tube spacing that never reads below 10.0, defaulting to 200.0.
 */
namespace Prisarix.PipingDB.WS;


using CAE.Db.DbObjects;

using CAE.Model.BoM;
using CAE.Model.BoM.Spec;
using Data;
using Platform.Localization;
using PipingDB.Localization;
using Reflection;
using Prisarix.WS.DbObjects;

[DataType(
    Text = PipingDBLocalizationDictionary.Бойлер,
    Category = PipingDBLocalizationDictionary.Водоснабжение)]
public sealed class DbBoiler : DbPressurePipingDevice
{
    public override void SetEmptyObject(IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }

    public static IDbObject? EmptyObjRef { get; private set; }

    [PropertyOrder(90)]
    [DataFieldPrimitive(
        Text = PipingDBLocalizationDictionary.РасстояниеМеждуPPRтрубПриРазводке,
        Category = PlatformLocalizationDictionary.System)]
    public double DistanceBetweenTubes
    {
        // Reads clamp to 10.0 even if the field holds less, so callers always get at least 10.0.
        get {
            if (_distanceBetweenTubes < 10.0) {
                return 10.0;
            }

            return _distanceBetweenTubes;
        }
        set {
            // Values under 10.0 are dropped, not clamped: setting 5 leaves the previous value,
            // such as the default 200, in place.
            if (value < 10.0) {
                return;
            }

            _distanceBetweenTubes = value;
        }
    }

    private double _distanceBetweenTubes = 200.0;
}
