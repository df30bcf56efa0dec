/*
 * Holds the store link and opens it when the rate-us button is tapped; the first RateUsManager to
 * start becomes Instance.
 */
using System;
using UnityEngine;

public class RateUsManager : MonoBehaviour
{
    static int instances;
    static RateUsManager myInstance = null;
    public static RateUsManager Instance
    {
        get
        {
            if (myInstance == null)
            {
                // Found by a scene search when read before Start has run.
                myInstance = FindObjectOfType(typeof(RateUsManager)) as RateUsManager;
            }
            return myInstance;
        }
    }

    // The game's store page.
    public string StoreLink;

    void Start()
    {
        try
        {
            instances++;
            if (instances > 1)
            {
                Debug.Log("Warning: There are more than one RateUsManager at the level");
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

    public void UIRateUsTapped()
    {
        Application.OpenURL(StoreLink);
    }
}
