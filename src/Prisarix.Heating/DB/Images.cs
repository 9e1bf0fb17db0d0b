/*
 * Image keys returned by items' Images properties, such as Radiator and RadiatorFixture.
 */
namespace Prisarix.Heating.DB
{
    public enum Images
    {
        DB = 0,
        Bypass = 1,
        Choke = 2,
        Radiator = 3,
        RadiatorFixture = 4,
        Registr = 5
    }
}
