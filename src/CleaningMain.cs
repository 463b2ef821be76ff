using UnityEngine;
using UnityEngine.SceneManagement;

public class CleaningMain : MonoBehaviour
{
    public GameObject backButtonPopup;
    public GameObject lodingImage;
    // Start is called before the first frame update
    void Start()
    {

        lodingImage.SetActive(true);

    }

    // Update is called once per frame
    void Update()
    {
        // Escape only hides the back popup here; it never loads a scene.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            backButtonPopup.SetActive(false);
        }
    }

    public void BackButton()
    {
        // Scene indices come from the build settings order, so reordering scenes there changes
        // where these buttons go.
        SceneManager.LoadScene(3);
    }

    public void onNextClick()
    {
        SceneManager.LoadScene(5);
    }
}
