/*
 * Slides the object down to local y -7 over 0.7 seconds, after which iTween calls onComplete to
 * deactivate it.
 */
using UnityEngine;

public class DeadBeeAnim : MonoBehaviour
{
  
    void Start()
    {
        iTween.MoveTo(gameObject, iTween.Hash("y", -7f, "time", 0.7f, "easetype", iTween.EaseType.linear, "oncomplete", "onComplete", "oncompletetarget", gameObject, "islocal", true));
    }
    void Update()
    {
     
    }

    public void onComplete()
    {
     


            gameObject.SetActive(false);
    }
}
