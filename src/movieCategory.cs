using frame8.ScrollRectItemsAdapter;
using OneP.Samples;
using UnityEngine;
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
        Show(category, TypeOfChannels.MOVIE);
        btnMore.onClick.AddListener(() =>
        {
            OpenGrid(category);
            SingletonMono<IPTVMovieInfinity>.instance.MoviesChannel = category.availableChannel;
            SingletonMono<IPTVMovieInfinity>.instance.Reload();
        });
    }

    public void Init_Series(Categories category)
    {
        Show(category, TypeOfChannels.SERIES);
        btnMore.onClick.AddListener(() =>
        {
            OpenGrid(category);
            SingletonMono<IPTVMovieInfinity>.instance.Series = category.availableChannel_Stream;
            SingletonMono<IPTVMovieInfinity>.instance.Reload();
        });
    }

    public void Init_Episode(Categories category)
    {
        Show(category, TypeOfChannels.EPISODE);
        btnMore.gameObject.SetActive(false);
    }

    void Show(Categories category, TypeOfChannels type)
    {
        CategoryName.text = category.category_name;
        GameController.Instance.ScreenHandlerInstance.OpenMovieListPanel(category, ScrollView, type);
    }

    void OpenGrid(Categories category)
    {
        GameController.Instance.CurrentCategories = category;
        GameController.Instance.blnMore = true;
        GameController.Instance.ScreenHandlerInstance.MovieListPanel.SetActive(false);
        GameController.Instance.ScreenHandlerInstance.MovieListGridPanel.SetActive(true);
    }
}
