/*
 * On the first touch, slides the panel left at one unit per second. Half a second after that
 * touch, it sets coverOver on the tagged scoreboard handler's ScoreBoardSwipeHandler. moveLogo is
 * never reset, so later touches change nothing.
 */
using UnityEngine;
using System.Collections;

public class CoverPanel : MonoBehaviour
{
    public bool moveLogo;
	// Use this for initialization
	void Start () 
    {
        moveLogo = false;
	}
	
	// Update is called once per frame
	void Update () 
    {
        GameInput();
        if (moveLogo == true)
        {
            // Slides the panel left a little further each frame.
            this.gameObject.transform.position += Vector3.left * Time.deltaTime;
        }
	}
    
    
    //--------------------------------------
    //--------------Input Stuffs
    //--------------------------------------
    
    private void GameInput()
    {
        if (Input.touchCount > 0)
        {
            // Reads only the first touch, and acts only on its Began phase.
            Touch touch = Input.touches[0]; 
            switch (touch.phase)
            {
                case TouchPhase.Began:  
                    // Checked before moveLogo is set, so the coroutine starts only once.
                    if (!moveLogo)
                        StartCoroutine(ActivateScorebaord ());       
                    moveLogo = true;
                break;
            }
        }
        else
        {
        }
    }
    
    IEnumerator ActivateScorebaord()
    {
        // Waits half a second before the scoreboard handler is looked up and updated.
        yield return new WaitForSeconds(0.5f);
        GameObject.FindGameObjectWithTag(Tags.scoreBoardHandler).GetComponent<ScoreBoardSwipeHandler>().coverOver = true;
    }
}
