using System.Collections;
using UnityEngine;

/// <summary>
/// The loading overlay shown while lists are built or the panel is asked.
/// </summary>
public class Loader : MonoBehaviour
{
    public static Loader Instance;

    [SerializeField]
    GameObject LoaderPanel;

    private void Awake()
    {
        Instance = this;
    }

    public void LoaderActivation()
    {
        LoaderPanel.SetActive(true);
    }

    public void Loaderdeactivation(float delay = 0)
    {
        if (delay <= 0)
        {
            LoaderPanel.SetActive(false);
        }
        else
        {
            StartCoroutine(HideAfter(delay));
        }
    }

    IEnumerator HideAfter(float delay)
    {
        yield return new WaitForSeconds(delay);
        LoaderPanel.SetActive(false);
    }
}
