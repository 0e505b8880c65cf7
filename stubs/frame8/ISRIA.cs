// Stand-in for the frame8 ScrollRectItemsAdapter asset-store plugin: the adapter interface that
// ScreenHandler.Init takes.
namespace frame8.Logic.Misc.Visual.UI.ScrollRectItemsAdapter
{
    public interface ISRIA
    {
    }
}
