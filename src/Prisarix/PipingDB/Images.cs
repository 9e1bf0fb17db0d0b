/*
 * Image identifiers for the piping database, numbered implicitly from zero in declaration order.
 */
namespace Prisarix.PipingDB
{
    public enum Images
    {
        db, Folder, AnglePlain, Cross, JointTubes,
        Tee, IsJointObjectSetted, IsJointObjectNotSetted, IsAutoOriented, IsNotAutoOriented, Item, Cork, Passage, DuIsNotCorrect
    }
}
