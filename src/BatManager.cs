/*
 * Starts the batsman's swing when the player taps the field during play. Each frame, while
 * GUIManager reports the in-game screen, a mouse press is raycast at its world point against
 * GUIManager's Mask. A press that hits no collider starts a swing, but only if CanPlayShot is set
 * and no swing is running; it then records SwingTime and sets the player animator's Action to 1.
 * The singleton works as in the other managers.
 */
using System;
using UnityEngine;

public class BatManager : MonoBehaviour
{
    static int instances;
    static BatManager myInstance = null;
    public static BatManager Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(BatManager)) as BatManager;
            }
            return myInstance;
        }
    }

    public bool IsSwinging;
    public bool CanPlayShot;
    public float SwingTime;

    // The batsman in play: the object tagged Player that GameManager made.
    public Animator PlayerAnimator
    {
        // If no object carries the tag, indexing the empty array throws, and Update's catch logs
        // it.
        get { return GameObject.FindGameObjectsWithTag("Player")[0].GetComponent<Animator>(); }
    }

    void Start()
    {
        try
        {
            instances++;
            if (instances > 1)
            {
                Debug.Log("Warning: There are more than one BatManager at the level");
            }
            else
            {
                myInstance = this;
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    void Update()
    {
        try
        {
            if (GUIManager.Instance.CurrentScreenState != ScreenState.InGameScreen || !Input.GetMouseButtonDown(0))
            {
                return;
            }
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, 0.1f, GUIManager.Instance.Mask);
            if (hit.collider == null && CanPlayShot && !IsSwinging)
            {
                IsSwinging = true;
                SwingTime = Time.time;
                PlayerAnimator.SetInteger("Action", 1);
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }
}
