/*
 * Distinguishes advanced find from smart search with its criteria hidden or shown.
 */
namespace Suitcase
{
    public enum FindMode
    {
        AdvancedFind,
        SmartSearchCriteriaHidden,
        SmartSearchCriteriaVisible
    }
}
