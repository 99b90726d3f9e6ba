/*
 * Anchors the fixed internal IDs: virtual nodes use Null plus one to four.
 */
namespace CFS.Nodes
{
    internal enum SpecialDatabaseIds : long
    {
        Null = 0L
    }
}
