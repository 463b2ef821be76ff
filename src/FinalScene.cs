/*
 * Button handlers that each load a scene by build index: NextPatient loads 2, Replay 3, Home 1 and
 * backButton 7. The project's build order must match these numbers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FinalScene : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void NextPatient()
    {

        SceneManager.LoadScene(2);
    }

    public void backButton()
    {

        SceneManager.LoadScene(7);

    }
    public void Home()
    {
        SceneManager.LoadScene(1);

    }



    public void Replay()
    {

        SceneManager.LoadScene(3);



    }

}
