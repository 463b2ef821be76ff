/*
 * Counts each start of the scene in a shared counter and shows the rate-us dialog when the counter
 * reaches the configured frequency.
 */
using UnityEngine;

public class RateUsScript : MonoBehaviour {

    public GameObject rateUsDialog;

    // Use this for initialization
    void Start()
    {
        rateUsDialog.SetActive(false);
        GameManager.Instance.RateUsCounter++;
        // With a frequency of 3 the counter runs 1, 2, 3, so the dialog shows on every third start
        // and the counter then resets.
        if (GameManager.Instance.RateUsCounter == DMAD.Instance.getRateUsFrequency())
        {
            rateUsDialog.SetActive(true);
            GameManager.Instance.RateUsCounter = 0;
        }
    }

    public void rateUs()
    {
        rateUsDialog.SetActive(false);
        Application.OpenURL(DMAD.Instance.ShowRateUs());
    }
    public void ClosePopUp()
    {
        rateUsDialog.SetActive(false);
    }
}
