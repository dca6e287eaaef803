using UnityEngine;

//opens pages of the store or the game's pages
public class NativeShareScript : MonoBehaviour
{
    /// <summary>
    /// The url goes to Application.OpenURL unchanged.
    /// </summary>
    public void OpenBrowser(string url)
    {
        Application.OpenURL(url);
    }
}
