/*
 * Holds the directory name used for the parametric graphic cache.
 */
namespace Eldeza.CadPlatform.ParametricModeling
{
    public static class ParametricGraphicConstants
    {
        public const string CacheDirectoryName = "ParametricGraphic";
    }
}
