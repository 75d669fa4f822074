/*
 * Hides three UI elements on start and shows them again before ChangeScene loads the named scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneScript : MonoBehaviour
{
    public Text txt;
    public Text txt2;
    public Image img;
    void Start()
    {
        // Only hides them when all three are assigned.
        if (txt != null && txt2 != null && img != null)
        {
            txt.enabled = false;
            txt2.enabled = false;
            img.enabled = false;
        }
    }

    /// <summary>
    /// Enables the texts and image, then loads the scene named by SceneName.
    /// </summary>
    public void ChangeScene(string SceneName)
    {
        if (txt != null && txt2 != null)
        {
            txt.enabled = true;
            txt2.enabled = true;
            img.enabled = true;
        }

        SceneManager.LoadScene(SceneName);
    }
}
