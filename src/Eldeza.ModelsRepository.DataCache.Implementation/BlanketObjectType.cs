/*
 * Distinguishes user-defined blanket objects from ones defined by view templates.
 */
#nullable disable

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    internal enum BlanketObjectType
    {
        UserDefined,
        ViewTemplateDefined,
    }
}
