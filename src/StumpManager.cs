/*
 * Drives the stumps' animation through its Action parameter, 1 to knock them and 0 to reset them.
 * Both methods need an Animator on the same object, as Scene sets it up. The singleton works as in
 * the other managers.
 */
using System;
using UnityEngine;

public class StumpManager : MonoBehaviour
{
    static int instances;
    static StumpManager myInstance = null;
    public static StumpManager Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(StumpManager)) as StumpManager;
            }
            return myInstance;
        }
    }

    void Start()
    {
        try
        {
            instances++;
            if (instances > 1)
            {
                Debug.Log("Warning: There are more than one StumpManager at the level");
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

    public void KnockStumps()
    {
        GetComponent<Animator>().SetInteger("Action", 1);
    }

    public void ResetStumps()
    {
        GetComponent<Animator>().SetInteger("Action", 0);
    }
}
