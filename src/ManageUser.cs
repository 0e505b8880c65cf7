using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A saved-user row: choosing it opens that user's dashboard, DELETE removes it.
/// </summary>
public class ManageUser : MonoBehaviour
{
    [SerializeField]
    Text UserName;
    [SerializeField]
    Text ServerUrl;
    [SerializeField]
    Button btnDelete;

    public void Init(USERDATA user)
    {
        UserName.text = user.user_info.username;
        ServerUrl.text = user.server_info.url;
        UserName.GetComponent<Button>().onClick.AddListener(() => GameController.Instance.StartCoroutine(GameController.Instance.SelectUser(user)));
        btnDelete.onClick.AddListener(() =>
        {
            Dictionary<string, USERDATA> dictdata = DataHandler.GetUsersdata();
            dictdata.Remove(user.user_info.username + user.server_info.url);
            DataHandler.SaveUsersdata(dictdata);
            GameController.Instance.ScreenHandlerInstance.Deleteuser();
        });
    }
}
