/*
 * Persistent singleton that loads, saves and publishes user-made levels, and also drives a
 * countdown display and a version-check popup. A level is a small XML string: a levels root whose
 * skyno attribute joins the sky number and end distance with an underscore, and one el element per
 * object with its name, x, y and z rotation. Loading reads the XML from PlayerPrefs or from a
 * Parse query, stores the nodes statically and loads a scene, after which
 * loadMyObjectsAfterSceneLoad instantiates the objects. Saving serializes MainView.allobjs and
 * either stores it locally or uploads it, with background Parse results handed to Update through
 * flags. Lists of level names in PlayerPrefs are underscore-joined strings.
 */
using System.IO;
using System.Net;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;
using Facebook;
using Facebook.MiniJSON;
using System.Collections;
using System.Globalization;
using UnityEngine.UI;

using Parse;


public class LevelParser : MonoBehaviour {

	//Timer 
	string timedis="";
	/// <summary>
	/// Countdown parts, decremented in Update; a daily challenge resets them.
	/// </summary>
	float sec;
	int min=0;
	int hou=0;
	/// <summary>
	/// Turns the countdown on; Update sets it again each frame from whether sec is above zero.
	/// </summary>
	public static bool startime=false;
	/// <summary>
	/// Found by name in Start, so a CountDowntimer object with a GUIText must exist in the starting
	/// scene.
	/// </summary>
	public  static GUIText displaytimer;
	public static LevelParser mee;

	/// <summary>
	/// Name of the level last requested; it is the PlayerPrefs key for a local level and the name
	/// recorded in ulevelss once its objects are built.
	/// </summary>
	private static string levelpath;
	public GUIStyle spublishStyle;
	public static bool dialychallenge=false;
	// Set when a level is read; the target scene's LevelEditorController builds its objects and clears it.
	public static bool levelread=false;
	public GameObject loadingscreen;
	public GUITexture preloaderScreen,updateBtn,UpdatePopup,CloseBtn,publishpopup,publishpopupokbtn;
	// levels skyboxes for new multiple skies
	public Material[] skybox;

	/// <summary>
	/// Raised by the Parse continuation and consumed in Update, so the XML, scene and PlayerPrefs
	/// work runs on the main thread.
	/// </summary>
	bool parseOneLevelReady=false;
	public ParseObject Onelevel;
	ParseQuery<ParseObject> query;
	/// <summary>
	/// Static so the el nodes outlive the scene load between parsing and
	/// loadMyObjectsAfterSceneLoad.
	/// </summary>
	private static XmlNodeList allnodes;
	
	byte[] bytes;
	/// <summary>
	/// Target name of the current save, shared by saveToServer, the upload, localSaveFun and the
	/// Update bookkeeping.
	/// </summary>
	public static string _FileName ;
	string[] atoz={"A","B","C","D","E","F","G","H","I","J","k","L","M","N","O","P","Q","R","S","T","U","V","W","X","Y","Z"};
	/// <summary>
	/// Written from the upload continuation and polled by UpdateMeForUpLoadxMLParse, which clears
	/// whichever one it handles.
	/// </summary>
	public bool UploadError;
	public bool Uploaddone;
	/// <summary>
	/// Replaced by getallobj_str in saveToServer before any save uses it.
	/// </summary>
	private string XmlizedString = "<main></main>"; //for sample
	
	
	//PlayCountIntialize
	string countPlayedURL="http://levelhost.example/levels/totalplayed.php?levelname=";
	
	// check level version
	string versioncheckurl="http://levelhost.example/levels/currentversion.php";
	/// <summary>
	/// Compared as an integer with the server reply in getCurrentVerion.
	/// </summary>
	string mycurrentVerion="21";
	void Start () 
	{
		loadingscreen.gameObject.SetActive(false);
		// The object survives scene loads, so Update keeps polling the Parse flags and the timer
		// after a level scene opens.
		DontDestroyOnLoad(gameObject); 
		DontDestroyOnLoad(this);
		mee=this;
		startime=true;
		sec=0;min=0;hou=0;
		displaytimer=GameObject.Find("CountDowntimer").GetComponent<GUIText>();
		// Font size follows screen width, e.g. 1200 px gives 20.
		displaytimer.fontSize=Screen.width/60;
		// Seeds both name lists with empty strings so later Contains and Length checks start from
		// an empty list.
		if(!PlayerPrefs.HasKey("ulevelss"))
		{
			PlayerPrefs.SetString("ulevelss", string.Empty);
		}
		if(!PlayerPrefs.HasKey("createulevels"))
		{
			PlayerPrefs.SetString("createulevels", string.Empty);
		}
		print("facebook Inteddd..");
		
		StartCoroutine ("getCurrentVerion");

	}
	/// <summary>
	/// With no network it returns at once, even for a local level. Otherwise it destroys the
	/// current objects and reads the level from PlayerPrefs when local, or starts a Parse query
	/// whose result Update handles later.
	/// </summary>
	public void getLevelDataAt(string id ,bool local)
	{
		if(Application.internetReachability==NetworkReachability.NotReachable)
		{
			print("no internet connection Error..");
			loadingscreen.gameObject.SetActive(false);
			return;

		}
		
		print("InterNet..?"+Application.internetReachability);
		// Removing from the front until the list is empty leaves no objects of the previous level
		// behind.
		while(MainView.allobjs.Count>0)
		{
			Destroy(MainView.allobjs[0]);
			MainView.allobjs.RemoveAt(0);
		}
		levelpath=id;
	

		
		if(local)
		{	
			
			Debug.Log("started loading Locallll level xml..."+levelpath+" data="+PlayerPrefs.GetString(levelpath));
			XmlDocument levelXMLD=new XmlDocument();
			
			// A local level is stored under its own name; an unknown key yields an empty string,
			// which LoadXml rejects with an exception.
			levelXMLD.LoadXml(PlayerPrefs.GetString(levelpath));
			parseLevelXMAndLCreateObjs(levelXMLD);


		}
		else
		{	
			ShowLoading ();
			Debug.Log("started loading Serverrrrr level xml....w8");
			
			getOneLevelFromParse(levelpath);
		
		}

	}

	private void ShowLoading()
	{
		loadingscreen.gameObject.SetActive(true);
	}

	private void HideLoading()
	{
		loadingscreen.gameObject.SetActive(false);
	}

	/// <summary>
	/// Clears Onelevel and starts an asynchronous query for ULevel records with this levelname; the
	/// continuation only fills Onelevel and raises parseOneLevelReady.
	/// </summary>
	public void getOneLevelFromParse(string namee)
	{

		Onelevel=null;
		query = ParseObject.GetQuery ("ULevel").WhereEqualTo("levelname", namee);
		Debug.Log("Fetching One Level from Parse "+namee);
		query.FindAsync().ContinueWith(t=>{
			IEnumerable<ParseObject> posts = (t.IsFaulted || t.IsCanceled) ? new ParseObject[0] : t.Result;
			// If several records share the name, the last one returned wins; if none match or the
			// query fails, Onelevel stays null and only the loading screen is hidden.
			foreach(ParseObject Doc in posts)
			{
				Onelevel=Doc;
			}
			Debug.Log("Parse Top Levels Data is Ready....");
			parseOneLevelReady=true;
		});


		
	}
	/// <summary>
	/// Called from Update after the query finishes. It builds the level from the record's xml
	/// field, increments and saves its played counter, reports the play to the count URL, and
	/// appends the name to iplayedtheselevels.
	/// </summary>
	public void readDataOneLevelready()
	{
		if(Onelevel!=null)
		{
			loadingscreen.gameObject.SetActive(false);
			
			XmlDocument levelXMLD=new XmlDocument();
					
			levelXMLD.LoadXml(Onelevel.Get<string>("xml"));
			
			parseLevelXMAndLCreateObjs(levelXMLD);
			Onelevel.Increment("played");
			Onelevel.SaveAsync();
			StartCoroutine(hitCountPlay(Onelevel.Get<string>("levelname")));
			// The stored value starts empty, so the first entry gets a leading underscore, e.g.
			// "_123456".
			PlayerPrefs.SetString("iplayedtheselevels",PlayerPrefs.GetString("iplayedtheselevels")+"_"+Onelevel.Get<string>("levelname"));
		}
		else
		{
			loadingscreen.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Reads only the header and the node list; objects are created later by
	/// loadMyObjectsAfterSceneLoad once the chosen scene is loaded.
	/// </summary>
	private void parseLevelXMAndLCreateObjs(XmlDocument xmlDoc)
	{
		
		
		print("level loaded and skyno before=="+Menu.skyboxnumber );
		
		allnodes=xmlDoc.GetElementsByTagName("el");
		
		XmlNodeList mainNode=xmlDoc.GetElementsByTagName("levels");
		// skyno holds two underscore-joined integers, e.g. '3_2' gives sky 3 and distance 2; a
		// missing part or a non-number throws.
		string[] skynoandlvldistance=mainNode[0].Attributes.GetNamedItem("skyno").Value.Split('_');
		Menu.skyboxnumber =int.Parse(skynoandlvldistance[0]);
		Menu.lvldistance=int.Parse(skynoandlvldistance[1]);
		print("level loaded and skyno=="+Menu.skyboxnumber +" end distanceis="+Menu.lvldistance);
		Debug.Log("found all objects in XMl= "+allnodes.Count);
		levelread=true;
		// In edit mode the level name is kept as the overwrite target and the editor scene opens
		// instead of the play scene.
		if(prevCreated.lvledit)
		{print ("rrr");
			prevCreated.overwriteLevelName=levelpath;
			loading.LoadTheLevel("LevelEditor");
		}else
			loading.LoadTheLevel("LEVEL_USERS");
		
		
		
	}
	/// <summary>
	/// Instantiates one prefab from Resources/OBJECTS per stored el node at z 0, rotated about z
	/// only, and adds it to MainView.allobjs. Numbers are parsed with the invariant culture to
	/// match how getallobj_str writes them.
	/// </summary>
	public static void loadMyObjectsAfterSceneLoad()
	{
		foreach(XmlNode node in allnodes)
		{
			string objname=node.Attributes.GetNamedItem("name").Value;
			string  XEng=node.Attributes.GetNamedItem("xx").Value;
			string  YEng=node.Attributes.GetNamedItem("yy").Value;
			string  RotZEng=node.Attributes.GetNamedItem("rotz").Value;
			
			
			
			GameObject obj;
			obj=Instantiate(Resources.Load("OBJECTS/"+objname),new Vector3(float.Parse(XEng,CultureInfo.InvariantCulture),float.Parse(YEng,CultureInfo.InvariantCulture),0),Quaternion.identity) as GameObject;
			
			
			obj.transform.eulerAngles=new Vector3(0,0,float.Parse(RotZEng,CultureInfo.InvariantCulture));
			
			// Resetting the name drops the "(Clone)" suffix Unity adds, so a later save writes the
			// prefab name back.
			obj.name=objname;
			MainView.allobjs.Add(obj);
			if(prevCreated.lvledit)
			{
				RTController.InventortList.Add(obj);
			}
			
			
		}
		
		Debug.Log(" before setting lvl dist "+GameObject.Find("LevelComplete_End")+" and "+GameObject.Find("Endpoint"+Menu.lvldistance));
		
		// Moves the finish object to the Endpoint marker numbered by the level distance, e.g.
		// distance 2 uses Endpoint2; that marker must exist whenever LevelComplete_End does.
		if(GameObject.Find("LevelComplete_End"))
		{
			GameObject.Find("LevelComplete_End").transform.position=GameObject.Find("Endpoint"+Menu.lvldistance).transform.position;
			Debug.Log(" levelEndPoint position has been set to "+Menu.lvldistance);
		}
		
		
		print(PlayerPrefs.GetString("ulevelss")+"...levelpath"+levelpath);
		if(!PlayerPrefs.GetString("ulevelss").Contains(levelpath))
		{
			print("loadMyObjectsAfterSceneLoad saved levelcodes in local database="+PlayerPrefs.GetString("ulevelss"));
			print(PlayerPrefs.GetString("ulevelss").Length+"    Length");
			// Under two characters counts as an empty list, so the first name goes in without a
			// separator; e.g. "" then 111111 gives "111111", and a second name gives
			// "111111_222222".
			if(PlayerPrefs.GetString("ulevelss").Length<2)
			{
				PlayerPrefs.SetString("ulevelss",PlayerPrefs.GetString("ulevelss")+levelpath);
			}
			else
			{
				PlayerPrefs.SetString("ulevelss",PlayerPrefs.GetString("ulevelss")+"_"+levelpath);
			}
			PlayerPrefs.SetInt(levelpath+"skyboxnumber", Menu.skyboxnumber);
		}
		
		
		
	}
	/// <summary>
	/// Creates a new ULevel record holding the XML, the user name with spaces removed, the level
	/// name and the user id, and saves it in the background. The continuation only sets Uploaddone
	/// or UploadError for Update to act on.
	/// </summary>
	public void UploadXMLDataToParse()
	{

		string namelw = PlayerPrefs.GetString (PlayerPrefManager.Last_UserName).Replace (" ", string.Empty);
		namelw = namelw.Replace (" ", string.Empty);

		UploadError = false;
		Uploaddone=false;

		ParseObject level = new ParseObject ("ULevel");
		level ["xml"] =XmlizedString;
		level ["uname"] = namelw;
		level ["levelname"] = _FileName;
		level ["createdBy"] = PlayerPrefs.GetString ("userID");
		level.SaveAsync ().ContinueWith (t => {
			
			if (t.IsCompleted && !t.IsFaulted) {
				Uploaddone=true;
			}else if (t.IsFaulted) {
				UploadError=true;
				Debug.Log("Error during submit to database Parse: "+t.Exception);
				
			}
		});
		
		
		
	}
	/// <summary>
	/// Polled every frame. On success it hides loading, appends to lastlevel, refreshes MainView,
	/// shows the publish dialog and, for a new name, records it in createulevels with sky, distance
	/// and user name. On failure it hides loading and falls back to a local save.
	/// </summary>
	private void UpdateMeForUpLoadxMLParse()
	{
		if(Uploaddone)
		{
			Uploaddone=false;
			if(loadingscreen)
			loadingscreen.SetActive(false);
			PlayerPrefs.SetString("lastlevel",PlayerPrefs.GetString("lastlevel")+"_"+_FileName);
			MainView.mee.checkLevels();
			print("xml saving done in server"+_FileName);
			
			LevelEditorController.instance.ShowPublish(_FileName+"");

			if(!PlayerPrefs.GetString("createulevels").Contains(_FileName))
			{
				print("saved level in local database="+PlayerPrefs.GetString("createulevels"));
				
				if(PlayerPrefs.GetString("createulevels").Length<2)
				{
					PlayerPrefs.SetString("createulevels",PlayerPrefs.GetString("createulevels")+_FileName);
				}
				else
				{
					PlayerPrefs.SetString("createulevels",PlayerPrefs.GetString("createulevels")+"_"+_FileName);
				}
				PlayerPrefs.SetInt(_FileName+"skyboxnumber", Menu.skyboxnumber);
				PlayerPrefs.SetInt(_FileName+"lvldistance", Menu.lvldistance);
				PlayerPrefs.SetString(_FileName+"uname", PlayerPrefs.GetString (PlayerPrefManager.Last_UserName));
			}
			// Set even when the name was already listed, so publishing a level that was saved
			// locally turns its flag to true.
			PlayerPrefs.SetString(_FileName+"ispublished", "true");
			print("zed allcreatedlevels stored="+PlayerPrefs.GetString("createulevels")+" ispublished data="+_FileName+"ispublished");

			print("storeToServer success...");
		}
		else if(UploadError)
		{
			UploadError=false;
			if(loadingscreen)
			loadingscreen.SetActive(false);
			localSaveFun();
			localSaveFun();
		}
	}
	
		private  byte[] StringToUTF8ByteArray(String pXmlString)
	{
		System.Text.UTF8Encoding encoding=new System.Text.UTF8Encoding();
		Byte[] byteArray= encoding.GetBytes(pXmlString);
		return byteArray;
	}
	/// <summary>
	/// Works only in the LevelEditor scene. It serializes the current objects and picks the target
	/// name: the overwrite name while editing, else a new random code. It then either saves locally
	/// or shows loading and uploads.
	/// </summary>
	public void saveToServer(bool local)
	{
        if (Application.loadedLevelName != "LevelEditor")
        {
            print("you are not into LevelEditor saveToServer Not Works..");
            return;
        }
		XmlizedString=getallobj_str();
		
		if(prevCreated.lvledit)
			{
			_FileName=prevCreated.overwriteLevelName;
			print("Same file saving Overwrite...");
			}
		else{
			_FileName=randomIDGenerator();
			print("New file saving..."+_FileName);
			}
		
		
		
		
			
		if(local)localSaveFun();else{
			if(loadingscreen)
				loadingscreen.gameObject.SetActive(true);
			 bytes = StringToUTF8ByteArray(XmlizedString);
			UploadXMLDataToParse();
		}
		
	}
	/// <summary>
	/// Always stores the XML under the level name. A name not yet in createulevels is added with
	/// its sky, distance and user name and marked unpublished. Edit mode is then switched on with
	/// that name, so later saves overwrite it.
	/// </summary>
	void localSaveFun()
	{
		PlayerPrefs.SetString(_FileName, XmlizedString);
		if(!PlayerPrefs.GetString("createulevels").Contains(_FileName))
		{
			print("saved prev level in local database="+PlayerPrefs.GetString("createulevels"));
			if(PlayerPrefs.GetString("createulevels").Length<2)
			{
				PlayerPrefs.SetString("createulevels",PlayerPrefs.GetString("createulevels")+_FileName);
			}
			else
			{
				PlayerPrefs.SetString("createulevels",PlayerPrefs.GetString("createulevels")+"_"+_FileName);
			}
			PlayerPrefs.SetInt(_FileName+"skyboxnumber", Menu.skyboxnumber);
			PlayerPrefs.SetInt(_FileName+"lvldistance", Menu.lvldistance);
			PlayerPrefs.SetString(_FileName+"ispublished", "false");
			PlayerPrefs.SetString(_FileName+"uname", PlayerPrefs.GetString (PlayerPrefManager.Last_UserName));
			prevCreated.overwriteLevelName=_FileName;
			prevCreated.lvledit=true;
	
	}
		print("saved to local ="+PlayerPrefs.GetString("createulevels")+" "+_FileName+"uname="+PlayerPrefs.GetString(_FileName+"uname"));
	}
	/// <summary>
	/// Six digits, each 1 to 8 because the integer Range excludes its maximum, e.g. 418273; 0 and 9
	/// never appear.
	/// </summary>
	string randomIDGenerator()
	{
		return  
			UnityEngine.Random.Range (1, 9).ToString () + 
				UnityEngine.Random.Range (1, 9).ToString () + 
				UnityEngine.Random.Range (1, 9).ToString () + 
				UnityEngine.Random.Range (1, 9).ToString () + 
				UnityEngine.Random.Range (1, 9).ToString () + 
				UnityEngine.Random.Range (1, 9).ToString ();
	}
	//////tthis becomes very important dont mess with code ///
	string getallobj_str()
	{
		// The header matches what parseLevelXMAndLCreateObjs splits, e.g. sky 3 and distance 2
		// give <levels skyno='3_2'>.
		string str="<levels skyno='"+Menu.skyboxnumber+"_"+Menu.lvldistance+"'>";
		print("getAllObjs="+MainView.allobjs+"_"+MainView.allobjs.Count);
		foreach(GameObject child in MainView.allobjs)
		{
			
			// Destroyed entries are skipped. Floats use the invariant culture, so the decimal
			// separator is always a point whatever the device locale.
			if(child)
				str=str+"<el name='"+child.name+"' xx='"+child.transform.position.x.ToString(CultureInfo.InvariantCulture)+"' yy='"+child.transform.position.y.ToString(CultureInfo.InvariantCulture)+"' rotz='"+child.transform.eulerAngles.z.ToString(CultureInfo.InvariantCulture)+"' />";
			
		}
		str=str+"</levels>";
		Debug.Log("Saving XML="+str);
		
		return str;
		
	}
	// Update is called once per frame
	void Update () 
	{
		// Finished Parse queries and uploads are handled here on the main thread before clicks are
		// routed to the popup buttons.
		if(parseOneLevelReady)
		{
			parseOneLevelReady=false;
			readDataOneLevelready();
		}
		UpdateMeForUpLoadxMLParse();
		if(Input.GetMouseButtonDown(0))
			forerrorpop(Input.mousePosition);
		if(dialychallenge==true)
		{
			dialychallenge=false;
			// A daily challenge restarts the countdown at 23:59:60.
			sec=60;min=59;hou=23;
		}
		if(startime==true)
		{
			
			sec=sec-Time.deltaTime;
			// A minute is taken once the floored seconds reach 0, e.g. sec 0.5 with min 5 floors
			// to 0, so sec returns to 60 and min becomes 4.
			if(Mathf.Floor(sec)==0&& min!=0)
			{
				sec=60;
				min=min-1;
			}
			if(min==0)
			{
				hou=hou-1;
				if(hou<=0)
				{
					hou=0;
				}else
				{
					min=60;
				}
			}
			timedis=(hou).ToString()+":"+(min).ToString()+":"+(Mathf.Floor(sec)).ToString();
			// The text is refreshed only while sec is positive, and once sec reaches zero the
			// countdown stops.
			if(sec>0)
				displaytimer.text=timedis;
		}
		if(sec<=0)
		startime=false;
		else
		startime=true;
	}
	/// <summary>
	/// Tests a click against the screen rects of the update and close buttons. Update opens the
	/// fixed store link. Close slides the popup parts below the screen, lets Premenu run, and loads
	/// the Menu scene after one second.
	/// </summary>
	void forerrorpop(Vector2 poss)
	{
		
		if(updateBtn.GetComponent<GUITexture>().GetScreenRect().Contains(poss))
		{	
			Application.OpenURL("market://details?id=com.examplestudio.stuntman3d");
		}
		if(CloseBtn.GetComponent<GUITexture>().GetScreenRect().Contains(poss))
		{
			Premenu.runWithOutStop=true;
			iTween.MoveTo(UpdatePopup.gameObject, iTween.Hash("y",-0.45, "time", 0.5f, "delay", 0, "easetype","easeInExpo"));
			iTween.MoveTo(updateBtn.gameObject, iTween.Hash("y",-0.48, "time", 0.5f, "delay", 0, "easetype","easeInExpo"));
			iTween.MoveTo(CloseBtn.gameObject, iTween.Hash("y",-0.65, "time", 0.5f, "delay", 0, "easetype","easeInExpo"));
			Invoke ("gomenuf",1.0f);
		}
	}
	void gomenuf()
	{
		Application.LoadLevel("Menu");
	}
	/// <summary>
	/// Blocking request that returns the first 80 characters of a 2xx response body. A non-2xx
	/// status or any exception gives an empty string.
	/// </summary>
	public string GetHtmlFromUri(string resource)
	{
		string html = string.Empty;
		HttpWebRequest req = (HttpWebRequest)WebRequest.Create(resource);
		try
		{
			using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
			{
				bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
				if (isSuccess)
				{
					using (StreamReader reader = new StreamReader(resp.GetResponseStream()))
					{
						//We are limiting the array to 80 so we don't have
						//to parse the entire html document feel free to 
						//adjust (probably stay under 300)
						char[] cs = new char[80];
						reader.Read(cs, 0, cs.Length);
						// All 80 slots are appended, so a shorter body is padded with '\0'
						// characters.
						foreach(char ch in cs)
						{
							html +=ch;
						}
					}
				}
			}
		}
		catch
		{
			return "";
		}
		return html;
	}
	/// <summary>
	/// A name containing .xml is cut at its first dot, e.g. 123456.xml becomes 123456, before the
	/// play-count URL is called; the result is only logged.
	/// </summary>
	IEnumerator hitCountPlay(string lvl)
	{
		if(lvl.Contains(".xml"))
			lvl=lvl.Split('.')[0];
		
		
		WWW www=new WWW(countPlayedURL+lvl);
		Debug.Log("play count incrementor"+lvl);
		yield return www;
		if(www.error==null)
		{
			print("added play count +++");
		}
		
	}
	
	/// <summary>
	/// Opens a Facebook feed dialog whose name field carries the given level code.
	/// </summary>
	public static void shareMyLevelCode(string levelcodee)
	{
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict.Add("link", "http://gamepublisher.example/apps/moregames/share.php?game_id="+"com.examplestudio.stuntman3d");
		dict.Add("name", "My Level code: "+levelcodee);
		dict.Add("picture","http://gamepublisher.example/apps/moregames/images/2697stuntman3d.jpg");
		dict.Add("caption", "Stunt Man 3D -New Bike Racing Game");
		dict.Add("description","Can you Play my created level in stuntman 3D -New Bike Racing Game");
		FB.Feed(dict);
	}
	/// <summary>
	/// Runs once from Start. If the server text parses to a different number than mycurrentVerion,
	/// it stops Premenu and slides the update popup onto the screen. A non-numeric reply makes
	/// int.Parse throw.
	/// </summary>
	IEnumerator getCurrentVerion()
	{
		WWW www=new WWW(versioncheckurl);
		Debug.Log("zed getting versionr");
		yield return www;
		if(www.error==null)
		{
			if(int.Parse(mycurrentVerion)!=int.Parse(www.text))
			{
				print("zed got current version="+www.text+"!==?? myveriosn="+mycurrentVerion);
				Premenu.runWithOutStop=false;
				iTween.MoveTo(UpdatePopup.gameObject, iTween.Hash("y", 0.62, "time", 0.5f, "delay", 0, "easetype","easeInExpo"));
				iTween.MoveTo(updateBtn.gameObject, iTween.Hash("y",0.66, "time", 0.5f, "delay", 0, "easetype","easeInExpo"));
				iTween.MoveTo(CloseBtn.gameObject, iTween.Hash("y",0.8, "time", 0.5f, "delay", 0, "easetype","easeInExpo"));
			}
		}
	}
}
