using UnityEngine;

/// <summary>
/// Shows one menu at a time, loaded from Resources under Menu/.
/// </summary>
public class AnMenuController : MonoBehaviour
{
    public static AnMenuController ActiveMenuController;

    private GameObject currentMenu;

    void Awake()
    {
        ActiveMenuController = this;
    }

    public void LoadMenu(string name)
    {
        if (currentMenu != null)
            Destroy(currentMenu);
        currentMenu = (GameObject)Instantiate(Resources.Load(string.Format("Menu/{0}", name)));
        currentMenu.transform.parent = transform;
    }
}
