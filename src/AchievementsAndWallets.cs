/*
 * Sends the player's wallet points to a web service and shows the balance it returns on the wallet
 * tab. The first instance to run Start claims the static slot, later ones only log a warning, and
 * Instance falls back to FindObjectOfType while the slot is empty. SetPointsEarnedForId and
 * GetWalletDetailsForId both start callWallet. callWallet shows LoadingWallet during the request,
 * writes the reply's "Points" value into WalletBalance, and after an upload records the local
 * points as the ones the server now holds.
 */
using System;
using System.Collections;
using MiniJSON;
using UnityEngine;
using UnityEngine.UI;

public class AchievementsAndWallets : MonoBehaviour
{
    static int instances;
    static AchievementsAndWallets myInstance = null;
    public static AchievementsAndWallets Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(AchievementsAndWallets)) as AchievementsAndWallets;
            }
            return myInstance;
        }
    }

    public static AchievementsAndWallets MyWallet
    {
        get { return Instance; }
    }

    // The wallet tab's panels: the balance first.
    public GameObject[] UI;
    public GameObject LoadingWallet;
    public Text WalletBalance;
    public bool UserTappedRedeem;

    void Start()
    {
        try
        {
            instances++;
            if (instances > 1)
            {
                Debug.Log("Warning: There are more than one AchievementsAndWallets at the level");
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

    public void SetPointsEarnedForId(string id, int points)
    {
        // With id "abc" and 5 points, the method becomes
        // "SetPointsEarned?Parameters[0]=@Id~~abc&Parameters[1]=@Points~~5".
        StartCoroutine(callWallet("SetPointsEarned?Parameters[0]=@Id~~" + id + "&Parameters[1]=@Points~~" + points, true));
    }

    public void GetWalletDetailsForId(string id)
    {
        StartCoroutine(callWallet("GetWalletDetails?Parameters[0]=@Id~~" + id, false));
    }

    private IEnumerator callWallet(string method, bool pointsSent)
    {
        LoadingWallet.SetActive(true);
        WWW request = new WWW("http://promo-api.example/GenericWebApi/api/v1/" + method);
        yield return request;
        LoadingWallet.SetActive(false);
        try
        {
            if (request.error == null)
            {
                // A reply that is not a JSON object throws here; the catch logs it and leaves the
                // balance text as it was.
                IDictionary result = (IDictionary)Json.Deserialize(request.text);
                WalletBalance.text = "Balance : " + result["Points"] + " Pts";
                if (pointsSent)
                {
                    SaveManager.SetLastWalletPoints(SaveManager.GetWalletPoints());
                    if (UserTappedRedeem)
                    {
                        GUIManager.Instance.ToastMessage.text = "Points synced to your wallet.";
                        GUIManager.Instance.ShowToastMessage();
                    }
                }
            }
            else
            {
                Debug.Log("Error W : " + request.error);
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
        // Cleared after every reply, error or not, so only the request that follows a tap can show
        // the toast.
        UserTappedRedeem = false;
    }
}
