using frame8.ScrollRectItemsAdapter;
using OneP.Samples;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A row of the movie list panel: a category's movies or series, or a season's episodes, in a
/// horizontal list, with MORE to open the category in the grid.
/// </summary>
public class movieCategory : MonoBehaviour
{
    [SerializeField]
    Text CategoryName;
    [SerializeField]
    IPTVScroolView_MovieCategory ScrollView;
    [SerializeField]
    Button btnMore;

    public void Init_Movie(Categories category)
    {
        Show(category, TypeOfChannels.MOVIE, () => SingletonMono<IPTVMovieInfinity>.instance.MoviesChannel = category.availableChannel);
    }

    public void Init_Series(Categories category)
    {
        Show(category, TypeOfChannels.SERIES, () => SingletonMono<IPTVMovieInfinity>.instance.Series = category.availableChannel_Stream);
    }

    public void Init_Episode(Categories category)
    {
        Show(category, TypeOfChannels.EPISODE, null);
    }

    //showGrid hands the row's list to the grid; episodes have no MORE
    void Show(Categories category, TypeOfChannels type, UnityAction showGrid)
    {
        CategoryName.text = category.category_name;
        GameController.Instance.ScreenHandlerInstance.OpenMovieListPanel(category, ScrollView, type);
        if (showGrid == null)
        {
            btnMore.gameObject.SetActive(false);
            return;
        }
        btnMore.onClick.AddListener(() =>
        {
            OpenGrid(category);
            showGrid();
            SingletonMono<IPTVMovieInfinity>.instance.Reload();
        });
    }

    void OpenGrid(Categories category)
    {
        GameController.Instance.CurrentCategories = category;
        GameController.Instance.blnMore = true;
        GameController.Instance.ScreenHandlerInstance.MovieListPanel.SetActive(false);
        GameController.Instance.ScreenHandlerInstance.MovieListGridPanel.SetActive(true);
    }
}
