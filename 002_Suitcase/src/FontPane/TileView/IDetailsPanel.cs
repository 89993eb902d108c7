/*
 * Lets a details panel report which tab it is currently showing.
 */
namespace Suitcase.FontPane.TileView
{
    public interface IDetailsPanel
    {
        DetailsPanelType GetCurrentPanelTab();
    }
}
