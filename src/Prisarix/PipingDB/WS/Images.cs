/*
 * Lists image identifiers; db, with value zero, is the only member.
 */
namespace Prisarix.PipingDB.WS;

public enum Images : int
{
    db = 0,
}
