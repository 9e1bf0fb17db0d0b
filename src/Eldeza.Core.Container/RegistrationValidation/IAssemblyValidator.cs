using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Core.Container.RegistrationValidation
{
    /// <summary>
    /// Checks the loaded assemblies and throws when a rule is broken.
    /// </summary>
    public interface IAssemblyValidator
    {
        void Validate(ConstantList<System.Reflection.Assembly> assemblies);
    }
}
