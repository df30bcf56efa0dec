/*
 * Fetches cross-promotion data and shows one promo image with a store link. Start records a
 * version of 0 in PlayerPrefs "CPVersion" on first run, then starts a coroutine that checks a
 * connectivity page and asks the server for data newer than that version. It writes newer JSON to
 * CrossPromotion.json under persistentDataPath. ShowPromoImage later rereads that file, parses it
 * into CrossPromotion objects and picks one entry, keeping its rotation position in PlayerPrefs
 * "LastId".
 */
using UnityEngine;
using System.Collections;
using MiniJSON;
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;

public class CrossPromotionManager : MonoBehaviour {

	public int AppId;
	public string LinkToRedirect;
	public Image ImageOfPromo;
	private int CPVersion = 0; public string JsonToParse = string.Empty;

	void Start()
	{
		// GetInt returns 0 for a missing key, so this only writes on first run or while the stored
		// version is still 0.
		if(GetCPVersion()==0)
		{
			SetCPVersion(CPVersion);
		}
		StartCoroutine(GetJson());
	}

	// Update is called once per frame
	void Update () { }
	
	public void SetCPVersion(int version) {
		try
		{
			PlayerPrefs.SetInt("CPVersion",version);
			PlayerPrefs.Save();
		}catch(Exception ex)
		{
			print(ex.ToString());
		}
		
	}

	public static int GetCPVersion() 
	{
		return PlayerPrefs.GetInt("CPVersion");
	}
	
	public IEnumerator GetJson()
	{
		WWW internetCheck=new WWW ("http://promo-status.example/games/internetconnection/index.html");
		yield return internetCheck;
		// Without the expected marker text on the probe page, no request is made and the cached
		// file stays as it is.
		if (internetCheck.error==null && internetCheck.text.Contains("Internet Available"))
		{
			int appVersionValue=GetCPVersion();
			string url = "http://promo-api.example/GenericWebApi/api/v1/GetCrossPromotionData?Parameters[0]=@Version~~"+appVersionValue;
			WWW request = new WWW (url);
			yield return request;
			try
			{
				if (request.error == null)
				{
					// Expects a top-level JSON array; any other shape throws and is caught below.
					IList result=(IList)Json.Deserialize( request.text );
					foreach(IDictionary resultDict in result)
					{
						int newAppVersion= Convert.ToInt32(resultDict["Version"]);
						
						// Each entry is compared with the version read at the start of this call.
						// With stored version 3 and entries 5 then 4, both get written, so the
						// file and CPVersion end at 4.
						if(newAppVersion>appVersionValue)
						{
							System.IO.File.WriteAllText(System.IO.Path.Combine(Application.persistentDataPath, "CrossPromotion.json"), resultDict["Json"].ToString());
							SetCPVersion(newAppVersion);
						}
					}
				}
				else
				{
					Debug.Log("Error U : "+request.error.ToString());
				}
			}
			catch(Exception ex){ print(ex.ToString()); }
		}
	}

	public void OnImageClick()
	{

		Application.OpenURL(LinkToRedirect);
		GoogleAnalytics.Instance.LogScreen("Cross Promotion Tapped : "+LinkToRedirect);
	}

	public void SetPromo(Image img)
	{
		IList<CrossPromotion> crossPromoCollection = this.GetDataInObject ();
		foreach (CrossPromotion res in crossPromoCollection) 
		{
			// Entries with Sequential 0 rotate by LastId; other entries are used only when their
			// Id equals AppId.
			if(res.Sequencial== 0)
			{
				
				int startId = GetLastId();
				if(startId == res.Id && res.Id!=AppId)
				{
					
					LinkToRedirect= res.AndroidLink;
					StartCoroutine(StartImageDownload(img, res.ImageUrl));
					// With three entries, showing Id 2 gives 3, which equals the count, so LastId
					// wraps to 0.
					if(startId+1 != crossPromoCollection.Count())
					{
						SetLastId(startId+1);
						
					} else {
						SetLastId(0); //last item
					}
					
					return;
					
				} else 
				{
					if(startId != crossPromoCollection.Count())
					{
						if(res.Id != AppId || res.Id != startId)
						{
							SetLastId(startId);
							continue;
						}
						
					}
					if(res.Id == AppId && res.Id == startId )
					{
						SetLastId(startId+1);
						
					} else {
						SetLastId(0);
					}
					
				}
				
			} else 
			{
				if(AppId == res.Id)
				{
					LinkToRedirect= res.AndroidLink;
					StartCoroutine(StartImageDownload(img, res.ImageUrl));
				}
			} //Condition -> Seq=0
		} //Loop

	}
    
	public void ReadJsonFromStorage()
	{
		// Existence Check 
		if (System.IO.File.Exists(System.IO.Path.Combine(Application.persistentDataPath, "CrossPromotion.json")))
		{
			StreamReader reader = new StreamReader(System.IO.Path.Combine(Application.persistentDataPath, "CrossPromotion.json"));
			// If the file is missing, JsonToParse keeps its earlier value, which starts as empty.
			JsonToParse = reader.ReadToEnd();
			reader.Close();			
		}
		
	}

	private IEnumerator StartImageDownload(Image img, string url)
	{
		WWW www =new WWW(url);
		yield return www;
		
		if(www.error == null)
		{
            ImageOfPromo.gameObject.SetActive(true);
            // The pivot (0.5, 0.5) centres the sprite; the z of the Vector3 is dropped when it
            // converts to Vector2.
            ImageOfPromo.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector3(0.5f, 0.5f, -5f));           
        }
	}

	public static void SetLastId(int val) 
	{
		PlayerPrefs.SetInt("LastId",val);
	}
	
	public static int GetLastId() 
	{
		return PlayerPrefs.GetInt("LastId");
	}
	public IList<CrossPromotion> GetDataInObject() {
		
		this.ReadJsonFromStorage();
		IDictionary jsonRes = (IDictionary)Json.Deserialize( JsonToParse );
		// A null parse result gives an empty list. Otherwise the promo entries are read from the
		// root object's "Id" key.
		IList result= jsonRes == null ? new List<object>() : (IList)jsonRes["Id"];
		
		IList<CrossPromotion> CrossPromotionCollection = new List<CrossPromotion>();
		
		foreach (IDictionary res in result) {
			
			CrossPromotion objCrossPromotion = new CrossPromotion();
			objCrossPromotion.Id= Convert.ToInt32(res["Id"].ToString());
			// The JSON key "Sequential" fills the property spelled Sequencial.
			objCrossPromotion.Sequencial= Convert.ToInt32(res["Sequential"].ToString());
			objCrossPromotion.ImageUrl=res["ImageUrl"].ToString();
			objCrossPromotion.AndroidLink=res["AndroidLink"].ToString();
			objCrossPromotion.IOSLink=res["IOSLink"].ToString();
			objCrossPromotion.WindowsPhoneLink=res["WindowsPhoneLink"].ToString();
			CrossPromotionCollection.Add(objCrossPromotion);
			
		}
		return CrossPromotionCollection;
	}

	public void ShowPromoImage() {
		SetPromo (ImageOfPromo);
	}

}
