using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One cell of the programme guide.
/// </summary>
public class EpgTemplate : MonoBehaviour
{
    [SerializeField]
    Text EpgText;

    public void Init(string text, Font font)
    {
        EpgText.text = text;
        EpgText.font = font;
    }
}
