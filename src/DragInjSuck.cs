/*
 * Drags a tool until InjectionCollider overlaps a child of Wounds whose x scale is still above 0.
 * The tool then snaps 1.13 below that wound and stops following the cursor. Over one second,
 * Pullar drops 0.75, Filler scales to y 1 and the wound shrinks to 0. The Filler tween then calls
 * MoveOut. After the third hit, MoveOut runs onComplete; otherwise it empties Filler, lifts Pullar
 * and returns the tool to rest. onComplete slides the tool out and Droper in, and the Droper
 * tween's end destroys the tool.
 */
using UnityEngine;
[RequireComponent (typeof(BoxCollider))]
public class DragInjSuck : MonoBehaviour {
    Vector3 screenPoint;
    Vector3 offset;

    public GameObject InjectionCollider;
    public GameObject Pullar;
    public GameObject Filler;
    public GameObject Wounds;
    public GameObject Droper;
    public GameObject StarParticles;
  
    /// <summary>
    /// Set on a hit so drag events stop moving the tool during the tweens. It is cleared only in
    /// OnMouseDown.
    /// </summary>
    private bool isDrag;
    private bool isFill;
    /// <summary>
    /// Set on a hit and cleared in MoveOut. While it is set, press and release do nothing, so the
    /// tool cannot be grabbed mid-tween.
    /// </summary>
    private bool iscollide;
    
    
    /// <summary>
    /// Number of wounds hit so far. Each hit adds 1, and MoveOut finishes the task at 3.
    /// </summary>
    private int count;

    void OnMouseDown()
    {
        if (!iscollide)
        {
            isDrag = false;
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            gameObject.GetComponent<ScaleTo>().enabled = false;
            gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
            iTween.RotateTo(gameObject, new Vector3(0, 0, 0), 0.2f);
            // Each press shows child 0 of the first three wounds. A drained wound's marker stays
            // invisible, because its MeshRenderer was disabled on the hit and its parent was
            // scaled to 0.
            Wounds.transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(true);
            Wounds.transform.GetChild(1).transform.GetChild(0).gameObject.SetActive(true);
            Wounds.transform.GetChild(2).transform.GetChild(0).gameObject.SetActive(true);
        }
    }
    void OnMouseUp()
    {
        if (!iscollide)
        {
            iTween.RotateTo(gameObject, new Vector3(0, 0, 47), 0.2f);
            gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
            gameObject.GetComponent<ScaleTo>().enabled = true;
            iTween.MoveTo(gameObject, iTween.Hash("x", 2.31f, "y", -2.98f, "time", 0.3f));
        }
    }
    public void MoveOut()
    {
        // Called from the Filler tween's completion, so count already includes the hit that just
        // ended.
        if (count == 3)
        {
            onComplete();
        }
        else
        {
            Filler.transform.localScale = new Vector3(1, 0, 1);
            // Undoes the 0.75 drop tweened in OnMouseDrag, so Pullar is back at its earlier height
            // for the next hit.
            Pullar.transform.position = new Vector3(Pullar.transform.position.x, Pullar.transform.position.y + 0.75f, 0);
            iscollide = false;
            iTween.RotateTo(gameObject, new Vector3(0, 0, 47), 0.2f);
            gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
            gameObject.GetComponent<ScaleTo>().enabled = true;
            iTween.MoveTo(gameObject, iTween.Hash("x", 2.31f, "y", -2.98f, "time", 0.3f));

        }
        // Silences the sound in both branches.
        gameObject.GetComponent<AudioSource>().enabled = false;
      
    }


    void OnMouseDrag()
    {
        if (isDrag)
        {
            return;
        }

        Vector3 cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

        Vector3 cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;
        transform.position = cursorPosition;

        for (int i = 0; i < Wounds.transform.childCount; i++)
        {
            // Wounds already shrunk to 0 are skipped, so each wound counts at most once.
            if (Wounds.transform.GetChild(i).transform.localScale.x > 0)
            {
                if (InjectionCollider.GetComponent<BoxCollider>().bounds.Intersects(Wounds.transform.GetChild(i).GetComponent<BoxCollider>().bounds))
                {
                    Wounds.transform.GetChild(i).transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
                    iscollide = true;
                    isDrag = true;
                    count = count + 1;
                    // The snap ignores the cursor offset, placing the tool 1.13 below the wound's
                    // centre.
                    gameObject.transform.position = new Vector3(Wounds.transform.GetChild(i).transform.position.x, Wounds.transform.GetChild(i).transform.position.y - 1.13f, 0);
                    iTween.MoveTo(Pullar, iTween.Hash("y", Pullar.transform.position.y - 0.75f, "time", 1, "easetype", iTween.EaseType.linear));
                    // The Pullar, Filler and wound tweens all last one second. Completion is tied
                    // to the Filler tween only.
                    iTween.ScaleTo(Filler, iTween.Hash("y", 1f, "time", 1, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MoveOut"));
                    iTween.ScaleTo(Wounds.transform.GetChild(i).gameObject, iTween.Hash("x", 0f, "y", 0f, "time", 1, "easetype", iTween.EaseType.linear));
                    gameObject.GetComponent<AudioSource>().enabled = true;
                }
            }
        }
    }
    /// <summary>
    /// Called by the Droper tween's completion in onComplete.
    /// </summary>
    public void DestroyObect()
    {
        Destroy(gameObject);
    }
    void onComplete()
    {
        Droper.SetActive(true);
		StarParticles.SetActive(false);
		StarParticles.SetActive(true);
        iTween.MoveTo(gameObject, iTween.Hash("x",-8f,"time",0.5f,"easetype",iTween.EaseType.linear));
        // The tool slides away as Droper arrives, and it is destroyed only after Droper's
        // 0.5-second move ends.
        iTween.MoveTo(Droper, iTween.Hash("x", 2.45f, "time",0.5f, "easetype", iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","DestroyObect"));
    }
}
