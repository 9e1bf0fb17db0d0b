using Eldeza.Functional;
using Eldeza.Pipeline.Building;
using Eldeza.Pipeline.Diagnostics;


namespace Eldeza.Pipeline.Implementation.Building
{
    /// <summary>
    /// Per-registration state: creates the block instance and its dependency edges and drives its
    /// lifecycle with the pipeline controller.
    /// </summary>
    internal interface IRegistrationData
    {
        IRegistration Registration { get; }

        /// <summary>
        /// Empty until the instance has been created.
        /// </summary>
        Optional<ICreatedInfo> InstanceOrNull { get; }

        /// <summary>
        /// Repeated calls return the same instance once it exists.
        /// </summary>
        ICreatedInfo GetOrCreateInstance(RegistrationContext registrationContext);
        
        DependencyData BuildDependency(RegistrationContext registrationContext, BlockPriority requiredPriority);

        DependencyData BuildTaggableDependency(RegistrationContext registrationContext, BlockPriority requiredPriority);
        
        void Setup(IPipelineController pipelineController);

        void Start(IPipelineController pipelineController);

        void Stop(IPipelineController pipelineController);

        void Cancel(IPipelineController pipelineController);

        void Release(IPipelineController pipelineController);

        public IDiagnosticInfo[] GetExtraDiagnosticInfo();
    }
}
