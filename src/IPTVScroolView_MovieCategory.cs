using frame8.Logic.Misc.Visual.UI.ScrollRectItemsAdapter;
using UnityEngine;
using UnityEngine.UI;

namespace frame8.ScrollRectItemsAdapter
{
    /// <summary>
    /// The horizontal list of a movie list row (and the grid's content): keeps the items and
    /// builds one view an item from its item template.
    /// </summary>
    public class IPTVScroolView_MovieCategory : MonoBehaviour, ISRIA
    {
        [SerializeField]
        GameObject ItemTemplate;
        // True for the grid: info opened from here returns to the grid.
        [SerializeField]
        bool blnGrid;

        object[] items = new object[0];

        public void Init(AvailableChannel[] movies)
        {
            items = movies;
        }

        public void Init(AvailableChannel_Stream[] series)
        {
            items = series;
        }

        public void Init(Episode[] episodes)
        {
            items = episodes;
        }

        public void OnItemCountChangeRequested(int count)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                GameObject.Destroy(transform.GetChild(i).gameObject);
            }
            for (int i = 0; i < count && i < items.Length; i++)
            {
                object item = items[i];
                GameObject view = GameObject.Instantiate<GameObject>(ItemTemplate, transform);
                view.GetComponent<Text>().text = item is AvailableChannel movie ? movie.name : item is AvailableChannel_Stream series ? series.name : ((Episode)item).title;
                view.GetComponent<Button>().onClick.AddListener(() => OnItemClick(item));
            }
        }

        //function to open the info of a movie or series; episodes have no action here
        void OnItemClick(object item)
        {
            APIhandler api = GameController.Instance.APIhandlerInstance;
            GameController.Instance.blnMore = blnGrid;
            if (item is AvailableChannel movie)
            {
                api.StartCoroutine(api.GetMovieInfo(movie));
            }
            else if (item is AvailableChannel_Stream series)
            {
                api.StartCoroutine(api.GetSeriesInfo(series));
            }
        }
    }
}
