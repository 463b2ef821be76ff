/*
 * Shows a policy panel until the player accepts it, then loads scene 1; the acceptance flag is
 * saved through PlayerPreFX, so Awake skips the panel on later launches.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PrivacyPolicyScript : MonoBehaviour
{
    public GameObject Panel;

    void Awake()
    {
        if (PlayerPreFX.GetBool("ACCEPT_POLICY"))
        {
            Panel.SetActive(false);
            SceneManager.LoadScene(1);
        }
    }

    void Start()
    {
        
    }
    void Update()
    {

    }

    public void AcceptPolicy()
    {
        PlayerPreFX.SetBool("ACCEPT_POLICY", true);
        SceneManager.LoadScene(1);
    }

    public void readMore()
    {
        Application.OpenURL("http://www.taldefen.com/privacy-policy/");
    }
}
