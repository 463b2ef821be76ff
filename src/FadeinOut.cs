/*
 * Each frame, moves the sprite's alpha 0.03 toward 1 or 0 and reverses direction at the ends, so
 * the sprite keeps blinking; its colour is forced to white.
 */
using UnityEngine;


public class FadeinOut : MonoBehaviour
{
    bool IsFade;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!IsFade)
        {
            gameObject.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, gameObject.GetComponent<tk2dSprite>().color.a + 0.03f);
            // Floor of a plus 0.03 equals 1 once a reaches 0.97, so the direction flips just
            // before full opacity.
            if (Mathf.FloorToInt(gameObject.GetComponent<tk2dSprite>().color.a + 0.03f) == 1)
            {
                IsFade = true;
            }
        }
        if (IsFade)
        {
            gameObject.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, gameObject.GetComponent<tk2dSprite>().color.a - 0.03f);
            // Ceil of a minus 0.03 equals 0 once a reaches 0.03 or less.
            if (Mathf.CeilToInt(gameObject.GetComponent<tk2dSprite>().color.a - 0.03f) == 0)
            {
                IsFade = false;
            }
        }


    }
}
