/*
 * A predicate that decides whether a given tree Node matches.
 */
namespace Suitcase.LibraryPane.TreeView
{
    interface INodeMatcher
    {
        bool Matches(Node node);
    }
}
