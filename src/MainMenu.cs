/*
 * Runs a menu screen built with immediate-mode GUI, where a set of bool flags decides which panels
 * OnGUI draws on each pass and button clicks flip those flags. Start picks the first panel from
 * the inspector flags, fills eight seven-slot leaderboard arrays with "_" placeholders, loads or
 * invents the player name, and starts sendscore. sendscore uploads the stored name and top score,
 * then starts getdata and getdataTop, which parse the XML replies through XMLNode paths into the
 * arrays OnGUI lists. Until a "username" key exists in PlayerPrefs, OnGUI also draws a name prompt
 * whose confirm button stores the name and reveals the main buttons.
 */
using System;
using System.Collections;
using System.Text;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
[ExecuteInEditMode]
public class MainMenu : MonoBehaviour
{
	/// <summary>
	/// Set in the inspector; Start reads it together with isleaderboard to choose which panel is
	/// open first.
	/// </summary>
	public bool ismainmenu;

	public bool isleaderboard;

	public bool ishelp;

	public string firstlang;

	public Texture2D firstlangtexture;

	public string secondlang;

	public Texture2D secondlangtexture;

	public string newgamelevelname;

	private string newgame;

	private string leaderboard;

	private string options;

	private string exit;

	private string Audio;

	private bool Audiob;

	private string volume;

	private string video;

	private bool Videob;

	private string quality;

	private string back;

	private string saythanx;

	private string sub;

	/// <summary>
	/// Edited by the OnGUI text fields (at most 25 characters) and written to PlayerPrefs when the
	/// prompt is confirmed or Race is pressed.
	/// </summary>
	public string username;

	/// <summary>
	/// Shows the main buttons; the leaderboard, help and options panels clear it on every pass they
	/// draw, and their Back buttons set it again.
	/// </summary>
	private bool mainmenu;

	private bool isoptions;

	/// <summary>
	/// True once a name is stored; gates the Change Name field and the Race, Leaderboard, Options
	/// and Exit buttons.
	/// </summary>
	private bool show_buttons;

	/// <summary>
	/// Rows of the player's own list from getdata; the _top arrays hold the list from getdataTop.
	/// Each has seven slots, and "_" marks a slot not yet filled.
	/// </summary>
	private string[] _rank;

	private string[] _username;

	private string[] _score;

	private string[] _level;

	private string[] _rank_top;

	private string[] _username_top;

	private string[] _score_top;

	private string[] _level_top;

	/// <summary>
	/// 0 shows the own list, 1 the top list; any other value draws no rows.
	/// </summary>
	public int my_or_top;

	public AudioClip click_btn;

	public Texture2D rateme;

	public Texture2D moreapp;

	public Texture2D help;

	public Texture2D race_btn;

	public Texture2D leaderboard_btn;

	public Texture2D option_btn;

	public Texture2D exit_btn;

	public Texture2D back_btn;

	public Texture2D myrank_btn;

	public Texture2D toprank_btn;

	public Texture2D menu_bg_item;

	public Texture2D menu_play_first;

	public Texture2D leaderboard_item_bg;

	public GUIStyle Buttonz;

	public GUIStyle Buttonzs;

	public GUISkin Slider;

	public GUIStyle Textz;

	public GUIStyle TextSmall;

	public GUIStyle Usernamebg;

	/// <summary>
	/// English labels by default; ChangeLanguage can replace them.
	/// </summary>
	public MainMenu()
	{
		ismainmenu = true;
		firstlang = "eng";
		secondlang = "rus";
		newgame = "New Game";
		leaderboard = "Leaderboard";
		options = "Options";
		exit = "Exit";
		Audio = "Audio";
		volume = "Volume";
		video = "Video";
		quality = "Quality";
		back = "Back";
		saythanx = "Say thanx, click here";
		sub = "SUBSCRIBE";
		username = "PlayerName";
	}

	public virtual void Start()
	{
		// Fixed 480x800 fullscreen; every hard-coded Rect in OnGUI lies inside this size.
		Screen.SetResolution(480, 800, true);
		// Starting panel: main menu if ismainmenu, else leaderboard if isleaderboard, otherwise
		// options.
		if (ismainmenu)
		{
			mainmenu = true;
		}
		else
		{
			if (isleaderboard)
			{
				isleaderboard = true;
			}
			else
			{
				isoptions = true;
			}
		}
		my_or_top = 0;
		_rank = new string[7];
		_rank_top = new string[7];
		_username = new string[7];
		_username_top = new string[7];
		_score = new string[7];
		_score_top = new string[7];
		_level = new string[7];
		_level_top = new string[7];
		// OnGUI tests _rank[0] against "_" to tell whether the own list has arrived.
		for (int i = 0; i < 7; i++)
		{
			_rank[i] = "_";
			_username[i] = "_";
			_score[i] = "_";
			_level[i] = "_";
			_rank_top[i] = "_";
			_username_top[i] = "_";
			_score_top[i] = "_";
			_level_top[i] = "_";
		}
		// A stored name means the player has already been asked, so the buttons show at once;
		// otherwise a default is built from the first five characters of the device identifier and
		// OnGUI shows the prompt.
		if (PlayerPrefs.HasKey("username"))
		{
			username = PlayerPrefs.GetString("username");
			show_buttons = true;
		}
		else
		{
			username = "Player-" + SystemInfo.deviceUniqueIdentifier.Substring(0, 5);
		}
		// The rank lists are fetched once the score is sent, so they show the new score.
		StartCoroutine(sendscore());
	}

	public virtual IEnumerator sendscore()
	{
		// Base64 lets names with spaces or non-ASCII characters sit in one URL path segment;
		// the '/' or '+' that standard Base64 can produce are escaped.
		byte[] bytesToEncode = Encoding.UTF8.GetBytes(PlayerPrefs.GetString("username", "PlayerName"));
		string encodedText = Uri.EscapeDataString(Convert.ToBase64String(bytesToEncode));
		// Path segments after the game name: device identifier, escaped name, stored top score,
		// then fixed zero fields.
		string webtext = "http://www.mobilegamestudio.example/leaderboardudid/savedata/transformerracing3d/" + SystemInfo.deviceUniqueIdentifier + "/" + encodedText + "/" + PlayerPrefs.GetInt("top_score") + "/0/" + "/0";
		WWW request = new WWW(webtext);
		// Waits for the upload to finish; the reply is not checked, and both lists are fetched
		// either way.
		yield return request;
		StartCoroutine(getdata());
		StartCoroutine(getdataTop());
	}

	/// <summary>
	/// Plays the click clip at the position of the object named "Main Camera", so a scene needs
	/// one.
	/// </summary>
	public virtual void click_btn_f()
	{
		AudioSource.PlayClipAtPoint(click_btn, GameObject.Find("Main Camera").transform.position);
	}

	/// <summary>
	/// Fetches the own list (query segments -1 and 3) and copies each id entry under
	/// root&gt;0&gt;result&gt;0 into the next row of the own arrays, in reply order.
	/// </summary>
	public virtual IEnumerator getdata()
	{
		WWW request = new WWW("http://www.mobilegamestudio.example/leaderboardudid/index/transformerracing3d/" + SystemInfo.deviceUniqueIdentifier + "/aaa/-1/3");
		yield return request;
		XMLParser parser = new XMLParser();
		XMLNode node = parser.Parse(request.text);
		// Row index, advanced once per id node.
		int temp = 0;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(node.GetNodeList("root>0>result>0>id"));
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is XMLNode))
			{
				// Items not already XMLNode are converted by the UnityScript runtime before the
				// cast.
				current = RuntimeServices.Coerce(current, typeof(XMLNode));
			}
			XMLNode n = (XMLNode)current;
			_rank[temp] = n.GetValue("rank>0>_text");
			UnityRuntimeServices.Update(enumerator, n);
			_username[temp] = n.GetValue("username>0>_text");
			UnityRuntimeServices.Update(enumerator, n);
			_score[temp] = n.GetValue("score>0>_text");
			UnityRuntimeServices.Update(enumerator, n);
			_level[temp] = n.GetValue("level>0>_text");
			UnityRuntimeServices.Update(enumerator, n);
			temp++;
		}
	}

	/// <summary>
	/// Same flow as getdata, but queries with 1 and 7 and fills the _top arrays.
	/// </summary>
	public virtual IEnumerator getdataTop()
	{
		WWW request = new WWW("http://www.mobilegamestudio.example/leaderboardudid/index/transformerracing3d/" + SystemInfo.deviceUniqueIdentifier + "/aaa/1/7");
		yield return request;
		XMLParser parser = new XMLParser();
		XMLNode node = parser.Parse(request.text);
		int temp = 0;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(node.GetNodeList("root>0>result>0>id"));
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is XMLNode))
			{
				current = RuntimeServices.Coerce(current, typeof(XMLNode));
			}
			XMLNode n = (XMLNode)current;
			_rank_top[temp] = n.GetValue("rank>0>_text");
			UnityRuntimeServices.Update(enumerator, n);
			_username_top[temp] = n.GetValue("username>0>_text");
			UnityRuntimeServices.Update(enumerator, n);
			_score_top[temp] = n.GetValue("score>0>_text");
			UnityRuntimeServices.Update(enumerator, n);
			_level_top[temp] = n.GetValue("level>0>_text");
			UnityRuntimeServices.Update(enumerator, n);
			temp++;
		}
	}

	public virtual void Update()
	{
		// Escape, which Unity reports for the Android back key, quits from any panel.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}

	/// <summary>
	/// Each block below checks its own flag, so several panels can draw in one pass; a panel that
	/// clears mainmenu hides the main buttons from the next pass on.
	/// </summary>
	public virtual void OnGUI()
	{
		// Read every pass for the Video panel's quality buttons.
		string[] names = QualitySettings.names;
		if (mainmenu)
		{
			if (show_buttons)
			{
				GUI.Label(new Rect(40f, 620f, 100f, 20f), "Change Name", TextSmall);
				username = GUI.TextField(new Rect(40f, 640f, 200f, 20f), username, 25);
			}
			// Clearing the background colour lets the texture buttons draw without a box; the
			// saved colour is restored after them.
			Color backgroundColor = GUI.backgroundColor;
			GUI.backgroundColor = Color.clear;
			if (GUI.Button(new Rect(40f, 670f, 72f, 72f), rateme))
			{
				click_btn_f();
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.gamepublisher.transformerracing3d");
			}
			if (GUI.Button(new Rect(210f, 670f, 72f, 72f), moreapp))
			{
				click_btn_f();
				Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleDeveloper");
			}
			if (GUI.Button(new Rect(380f, 670f, 72f, 72f), help))
			{
				click_btn_f();
				ishelp = true;
			}
			if (show_buttons)
			{
				// The name is saved before loading "selectcar" so later runs and sendscore use the
				// edited name.
				if (GUI.Button(new Rect(20f, 170f, 308f, 93f), race_btn))
				{
					PlayerPrefs.SetString("username", username);
					click_btn_f();
					Application.LoadLevel("selectcar");
				}
				if (GUI.Button(new Rect(60f, 270f, 308f, 93f), leaderboard_btn))
				{
					click_btn_f();
					isleaderboard = true;
				}
				if (GUI.Button(new Rect(100f, 370f, 308f, 93f), option_btn))
				{
					click_btn_f();
					isoptions = true;
				}
				if (GUI.Button(new Rect(140f, 470f, 308f, 93f), exit_btn))
				{
					click_btn_f();
					Application.Quit();
				}
			}
			GUI.backgroundColor = backgroundColor;
		}
		// Shown whenever no name is stored, whatever panel is open; the confirm button stores the
		// name, so the prompt disappears next pass.
		if (!PlayerPrefs.HasKey("username"))
		{
			Color backgroundColor = GUI.backgroundColor;
			GUI.backgroundColor = Color.clear;
			GUI.Box(new Rect(15f, 170f, 444f, 469f), menu_bg_item);
			GUI.Label(new Rect(150f, 190f, 30f, 20f), "Your name ?", Textz);
			GUI.backgroundColor = backgroundColor;
			GUI.SetNextControlName("usernameEdit");
			username = GUI.TextField(new Rect(50f, 350f, 400f, 100f), username, 25, Usernamebg);
			// Focusing every pass keeps keyboard input on the name field.
			GUI.FocusControl("usernameEdit");
			GUI.backgroundColor = Color.clear;
			if (GUI.Button(new Rect(155f, 480f, 186f, 60f), menu_play_first))
			{
				click_btn_f();
				PlayerPrefs.SetString("username", username);
				show_buttons = true;
			}
		}
		if (isleaderboard)
		{
			mainmenu = false;
			GUI.backgroundColor = Color.clear;
			GUI.Box(new Rect(15f, 170f, 444f, 469f), menu_bg_item);
			GUI.Label(new Rect(120f, 190f, 30f, 20f), "LEADERBOARD", Textz);
			GUI.Label(new Rect(40f, 260f, 30f, 20f), "RANK", TextSmall);
			GUI.Label(new Rect(150f, 260f, 30f, 20f), "USERNAME", TextSmall);
			GUI.Label(new Rect(360f, 260f, 30f, 20f), "SCORE", TextSmall);
			// At height 800 rows start at y 335 and step 40, so the bar at 448 sits behind the
			// fourth own-list row (y 455) and the bar at 328 behind the first top row (y 335).
			if (_rank[0] != "_")
			{
				if (my_or_top == 0)
				{
					GUI.Box(new Rect(20f, 448f, 435f, 46f), leaderboard_item_bg);
				}
				else
				{
					GUI.Box(new Rect(20f, 328f, 435f, 46f), leaderboard_item_bg);
				}
			}
			for (int i = 0; i < 7; i++)
			{
				if (my_or_top == 0)
				{
					GUI.Label(new Rect(40f, (float)((Screen.height - 150) / 2 + 40 * i + 10), 30f, 20f), _rank[i], TextSmall);
					GUI.Label(new Rect(150f, (float)((Screen.height - 150) / 2 + 40 * i + 10), 30f, 20f), _username[i], TextSmall);
					GUI.Label(new Rect(360f, (float)((Screen.height - 150) / 2 + 40 * i + 10), 30f, 20f), _score[i], TextSmall);
				}
				if (my_or_top == 1)
				{
					GUI.Label(new Rect(40f, (float)((Screen.height - 150) / 2 + 40 * i + 10), 30f, 20f), _rank_top[i], TextSmall);
					GUI.Label(new Rect(150f, (float)((Screen.height - 150) / 2 + 40 * i + 10), 30f, 20f), _username_top[i], TextSmall);
					GUI.Label(new Rect(360f, (float)((Screen.height - 150) / 2 + 40 * i + 10), 30f, 20f), _score_top[i], TextSmall);
				}
			}
			// Both lists are fetched at start, so switching only changes which arrays are drawn.
			if (GUI.Button(new Rect(10f, 650f, 80f, 59f), myrank_btn))
			{
				click_btn_f();
				my_or_top = 0;
			}
			if (GUI.Button(new Rect(100f, 650f, 80f, 59f), toprank_btn))
			{
				click_btn_f();
				my_or_top = 1;
			}
			if (GUI.Button(new Rect(325f, 650f, 135f, 54f), back_btn))
			{
				click_btn_f();
				isleaderboard = false;
				mainmenu = true;
			}
		}
		// Help panel: static text and a Back button that returns to the main menu.
		if (ishelp)
		{
			mainmenu = false;
			GUI.backgroundColor = Color.clear;
			GUI.Box(new Rect(15f, 170f, 444f, 469f), menu_bg_item);
			GUI.Label(new Rect(150f, 190f, 30f, 20f), "HELP", Textz);
			GUI.Label(new Rect(30f, 250f, 300f, 200f), "Shake your phone from side to \nside to avoid accidents.\n\nIf you like my games, Rate it \nin Play Store! \n\n" + "Publisher:Jane Doe\n" + "\nwebsite: \nmobilegamestudio.example\ncontact:\ncontact@mobilegamestudio.example" + "\n\n\n                  copyright@STUDIOGAMES", TextSmall);
			GUI.backgroundColor = Color.clear;
			if (GUI.Button(new Rect(325f, 650f, 135f, 54f), back_btn))
			{
				click_btn_f();
				ishelp = false;
				mainmenu = true;
			}
		}
		// At 480x800 the Audio button sits at x 140, y 325 and the Video button at y 375, since
		// (800 - 49) / 2 truncates to 375.
		if (isoptions)
		{
			mainmenu = false;
			GUI.backgroundColor = Color.clear;
			GUI.Box(new Rect(15f, 170f, 444f, 469f), menu_bg_item);
			GUI.Label(new Rect(150f, 190f, 30f, 20f), "OPTION", Textz);
			if (GUI.Button(new Rect((float)((Screen.width - 200) / 2), (float)((Screen.height - 150) / 2), 200f, 50f), Audio, Buttonz))
			{
				click_btn_f();
				Audiob = true;
			}
			if (GUI.Button(new Rect((float)((Screen.width - 200) / 2), (float)((Screen.height - 49) / 2), 200f, 50f), video, Buttonz))
			{
				click_btn_f();
				Videob = true;
			}
			if (GUI.Button(new Rect(325f, 650f, 135f, 54f), back_btn))
			{
				click_btn_f();
				isoptions = false;
				mainmenu = true;
			}
		}
		if (Audiob)
		{
			// Clearing isoptions hides the options panel while audio is shown; Back turns it on
			// again.
			isoptions = false;
			Color backgroundColor = GUI.backgroundColor;
			GUI.backgroundColor = Color.clear;
			GUI.Box(new Rect(15f, 170f, 444f, 469f), menu_bg_item);
			GUI.Label(new Rect(150f, 190f, 30f, 20f), "AUDIO", Textz);
			GUI.Label(new Rect(200f, 300f, 10f, 10f), volume, Textz);
			if (GUI.Button(new Rect(325f, 650f, 135f, 54f), back_btn))
			{
				click_btn_f();
				Audiob = false;
				isoptions = true;
			}
			GUI.backgroundColor = backgroundColor;
			// The slider below draws with the Slider skin.
			GUI.skin = Slider;
			// The slider's 0 to 1 value goes straight to AudioListener.volume, the global volume.
			AudioListener.volume = GUI.HorizontalSlider(new Rect(100f, 320f, 300f, 30f), AudioListener.volume, 0f, 1f);
		}
		if (Videob)
		{
			isoptions = false;
			GUI.backgroundColor = Color.clear;
			GUI.Box(new Rect(15f, 170f, 444f, 469f), menu_bg_item);
			GUI.Label(new Rect(150f, 190f, 30f, 20f), "QUALITY", Textz);
			// The area is centred horizontally: (480 - 200) / 2 gives x 140.
			GUILayout.BeginArea(new Rect((float)((Screen.width - 200) / 2), (float)((Screen.height - 270) / 2), 200f, 350f));
			GUILayout.BeginVertical();
			for (int j = 0; j < names.Length; j++)
			{
				// One button per quality level name; its index j is the level applied.
				if (GUILayout.Button(names[j], Buttonz, GUILayout.Height(50f)))
				{
					click_btn_f();
					QualitySettings.SetQualityLevel(j);
				}
			}
			GUILayout.EndVertical();
			GUILayout.EndArea();
			if (GUI.Button(new Rect(325f, 650f, 135f, 54f), back_btn))
			{
				click_btn_f();
				Videob = false;
				isoptions = true;
			}
		}
	}

	/// <summary>
	/// Replaces the label strings for "eng" or "rus"; any other value leaves them unchanged. Of
	/// these labels, OnGUI draws only Audio, volume and video.
	/// </summary>
	public virtual void ChangeLanguage(string lang)
	{
		if (lang == "eng")
		{
			newgame = "New Game";
			leaderboard = "Leaderboard";
			options = "Options";
			exit = "Exit";
			Audio = "Audio";
			volume = "Volume";
			video = "VIDEO";
			quality = "QUALITY";
			back = "Back";
			saythanx = "Say thanx, click here";
			sub = "SUBSCRIBE on youtube";
		}
		if (lang == "rus")
		{
			newgame = "\u041d\u043e\u0432\u0430\u044f \u0438\u0433\u0440\u0430";
			leaderboard = "Leaderboard";
			options = "\u041e\u043f\u0446\u0438\u0438";
			exit = "\u0412\u044b\u0445\u043e\u0434";
			Audio = "\u0410\u0443\u0434\u0438\u043e";
			volume = "\u0413\u0440\u043e\u043c\u043a\u043e\u0441\u0442\u044c";
			video = "\u0412\u0438\u0434\u0435\u043e";
			quality = "\u041a\u0430\u0447\u0435\u0441\u0442\u0432\u043e";
			back = "\u041d\u0430\u0437\u0430\u0434";
			saythanx = "\u0421\u043a\u0430\u0436\u0438 \u0441\u043f\u0430\u0441\u0438\u0431\u043e, \u043d\u0430\u0436\u043c\u0438 \u0441\u044e\u0434\u0430";
			sub = "\u041f\u041e\u0414\u041f\u0418\u0421\u0410\u0422\u042c\u0421\u042f \u043d\u0430 youtube";
		}
	}

	public virtual void Main()
	{
	}
}
