/*
 * Drags a tool over the children of bumps one at a time, in index order. On each drag frame that
 * overlaps the current child, its x and y scale shrink by 0.01 and the bar's first child grows by
 * 0.016 on y. Once its x scale is 0.2 or less, the child is hidden. For children 0 and 1 the bar
 * empties and the matching pointer moves on. After child 2, the tool slides to x -8 and NextTool
 * slides in, and onComplete restarts the particles and destroys bumps and this tool.
 */
using UnityEngine;
[RequireComponent (typeof(BoxCollider))]
public class DragIceBag : MonoBehaviour {
    Vector3 screenPoint;
    Vector3 offset;

    public GameObject bumps;
    public GameObject bumsPointers;
    public GameObject StarParticles;
    public GameObject NextTool;
    public GameObject SprayBar;

    private bool isDone;
    /// <summary>
    /// Index of the current child in both bumps and bumsPointers. It starts at 0 and only
    /// increments while below 2, so it stays within 0 to 2.
    /// </summary>
    private int count;

    void OnMouseDown()
    {
        if (isDone)
        {
            return;
        }

        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        bumsPointers.SetActive(true);
        iTween.RotateTo(gameObject, iTween.Hash("z", 0, "time", 0.3f));
        gameObject.GetComponent<ScaleTo>().enabled = false;
        SprayBar.SetActive(true);
        
    }
    void OnMouseUp()
    {
        if (!isDone)
        {
           // Release returns the tool to (2.34, -3.09) at -90 degrees and silences it. This is
           // skipped once finished, because the exit slide is running.
           iTween.MoveTo(gameObject, new Vector3(2.34f, -3.09f, 0),0.2f);
           bumsPointers.SetActive(false);
           gameObject.GetComponent<AudioSource>().enabled = false;
           iTween.RotateTo(gameObject, iTween.Hash("z", -90f, "time", 0.3f)); 
           gameObject.GetComponent<ScaleTo>().enabled = true;
           
        }
    }

    void OnMouseDrag()
    {
        if (isDone)
        {
            return;
        }
        Vector3 cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;
        transform.position = cursorPosition;
        // Only the current child is tested, using the tool's own collider, so the remaining bumps
        // do not react yet.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(bumps.transform.GetChild(count).GetComponent<BoxCollider>().bounds) && bumps.transform.GetChild(count).gameObject.activeSelf)
        {
            gameObject.GetComponent<AudioSource>().enabled = true;
            if (bumps.transform.GetChild(count).transform.localScale.x > 0.2)
            {
                // This also sets z scale to 0. Example: from a scale of 1, about 80 overlapping
                // frames bring x down to 0.2, and the bar grows by about 1.28.
                bumps.transform.GetChild(count).transform.localScale = new Vector3(bumps.transform.GetChild(count).transform.localScale.x - 0.01f, bumps.transform.GetChild(count).transform.localScale.y - 0.01f, 0);
                SprayBar.transform.GetChild(0).transform.localScale = new Vector3(1, SprayBar.transform.GetChild(0).transform.localScale.y + 0.016f, 1);
            }
            else
            {
                bumps.transform.GetChild(count).gameObject.SetActive(false);
                // Index 2 is the third and final target.
                if(count == 2)
                {
                   isDone = true; 
                   SprayBar.SetActive(false);
                   // The bar is emptied even though it is being hidden, so it would start empty if
                   // it were shown again.
                   SprayBar.transform.GetChild(0).transform.localScale = new Vector3(1, 0, 1);
                   NextTool.SetActive(true);
                   Destroy(bumsPointers);
                   gameObject.GetComponent<AudioSource>().enabled = false;
                   iTween.MoveTo(NextTool, iTween.Hash("x", 2.3f, "time", 1, "easetype", iTween.EaseType.linear));
                   iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 1, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "onComplete"));
               }
               else
               {
                   // Hides the finished target's pointer and shows the next one. The bar restarts
                   // from 0 for each target.
                   bumsPointers.transform.GetChild(count).GetComponent<MeshRenderer>().enabled = false;
                   SprayBar.transform.GetChild(0).transform.localScale = new Vector3(1, 0, 1);
                   count++;
                   bumsPointers.transform.GetChild(count).GetComponent<MeshRenderer>().enabled = true;
               }
            }
        }
    }
    
    void onComplete()
    {
		// Runs when the slide to x -8 ends. It restarts the particles, then removes every
		// remaining bump and the tool itself.
		StarParticles.SetActive(false);
		StarParticles.SetActive(true);
		Destroy(bumps);
		Destroy(gameObject);
    }
}
