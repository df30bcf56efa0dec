/*
 * Downloads the game's message texts and a super ball count once, from Start. Until the reply
 * comes, or if it fails, the strings stay empty and SuperBallOnAds stays 1. On success, each field
 * takes the reply's value under the key of the same name.
 */
using System;
using System.Collections;
using MiniJSON;
using UnityEngine;

public class MessageDownloader : MonoBehaviour
{
    static int instances;
    static MessageDownloader myInstance = null;
    public static MessageDownloader Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(MessageDownloader)) as MessageDownloader;
            }
            return myInstance;
        }
    }

    // Empty until the server's answer comes: GameManager then shows its own texts.
    public string MessageOnGameOver = string.Empty;
    public string MessageOnLastWicket = string.Empty;
    public string MessageOnHighScore = string.Empty;
    public string MessageOnThree6s = string.Empty;
    public string MessageOnThree4s = string.Empty;
    public int SuperBallOnAds = 1;

    void Start()
    {
        try
        {
            instances++;
            if (instances > 1)
            {
                Debug.Log("Warning: There are more than one MessageDownloader at the level");
            }
            else
            {
                myInstance = this;
            }
            StartCoroutine(GetMessages());
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    private IEnumerator GetMessages()
    {
        WWW request = new WWW("http://promo-api.example/GenericWebApi/api/v1/GetMessages");
        yield return request;
        try
        {
            if (request.error == null)
            {
                IDictionary result = (IDictionary)Json.Deserialize(request.text);
                // A missing key gives null from the IDictionary indexer, and ToString then throws.
                // The catch stops there, so fields set before the missing key keep their new
                // values and later fields keep their defaults.
                MessageOnGameOver = result["MessageOnGameOver"].ToString();
                MessageOnLastWicket = result["MessageOnLastWicket"].ToString();
                MessageOnHighScore = result["MessageOnHighScore"].ToString();
                MessageOnThree6s = result["MessageOnThree6s"].ToString();
                MessageOnThree4s = result["MessageOnThree4s"].ToString();
                // The parser gives whole numbers as long. A fractional value is rounded, so 2.5
                // becomes 2.
                SuperBallOnAds = Convert.ToInt32(result["SuperBallOnAds"]);
            }
            else
            {
                Debug.Log("Error M : " + request.error);
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }
}
