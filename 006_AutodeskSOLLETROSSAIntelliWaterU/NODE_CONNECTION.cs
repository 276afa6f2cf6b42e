/*
 * Defines three integer-coded connection states for a node, numbered 0 through 2.
 */
using Autodesk.SOLLETRO.SSA.Data;

namespace Autodesk.SOLLETRO.SSA.UUDMInterop
{
    public enum NODE_CONNECTION
    {
        NODE_CONNECTED_TO_SECTION = 0,
        NODE_ORPHAN = 1,
        NODE_SOFT_CONNECTED_TO_SECTION = 2
    }
}
