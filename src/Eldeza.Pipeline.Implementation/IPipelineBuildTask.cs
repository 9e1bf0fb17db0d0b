namespace Eldeza.Pipeline.Implementation;

/// <summary>
/// One input of one block to build; the scheduler returns the task once it is built or dropped.
/// </summary>
internal interface IPipelineBuildTask
{
    void Build();

    void Return();
}
