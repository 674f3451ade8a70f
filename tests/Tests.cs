/*
 * Drives MainMenu and CrosshairAim through Host one frame at a time and matches the lines the
 * stubs print. Game resets the preferences file, the proxy that WWW uses and both scripts when
 * each run starts. Parallel runs are off because every test shares static state: Host's scripts,
 * Input, GUI focus, PlayerPrefs.txt, HttpClient.DefaultProxy and standard output.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the menu and the crosshair as examples/Host does, with WWW pointed at this machine.</summary>
public static class Game
{
	/// <summary>
	/// With the default port 9 no test starts a server there, so WWW gets no reply; ismainmenu must
	/// be set before Start runs.
	/// </summary>
	public static void Start(string prefs = null, int port = 9, bool ismainmenu = true)
	{
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
		File.Delete("PlayerPrefs.txt");
		if (prefs != null)
		{
			File.WriteAllText("PlayerPrefs.txt", prefs);
		}
		Host.Setup();
		Host.Menu.ismainmenu = ismainmenu;
		Output(Host.Menu.Start);
	}

	public static string Frame(string line)
	{
		return Output(() => Host.Frame(line));
	}

	public static string Output(Action action)
	{
		StringWriter writer = new StringWriter();
		Console.SetOut(writer);
		action();
		return writer.ToString();
	}
}

public class XmlTests
{
	[Fact]
	public void ReadsValueNodeAndListByPath()
	{
		XMLNode root = new XMLParser().Parse("<root><a><b>one</b><b>two<c>x</c></b></a></root>");
		// Steps alternate names and list indices: b>1 is the second b, whose text is "two" because
		// the child c is kept in its own list.
		Assert.Equal("two", root.GetValue("root>0>a>0>b>1>_text"));
		Assert.Equal("x", root.GetNode("root>0>a>0>b>1>c>0").GetValue("_text"));
		Assert.Equal(2, root.GetNodeList("root>0>a>0>b").Count);
	}

	[Fact]
	public void PathRunningIntoAValueReturnsItAndLogs()
	{
		XMLNode root = new XMLParser().Parse("<root><a>hi</a></root>");
		string value = null;
		string log = Game.Output(() => value = root.GetValue("root>0>a>0>_text>more"));
		Assert.Equal("hi", value);
		Assert.Contains("truncated. Wanted: root>0>a>0>_text>more got: >root>0>a>0>_text", log);
	}
}

public class CrosshairTests
{
	public class Observer : MonoBehaviour
	{
		public Notification got;

		public virtual void Aiming(Notification notification)
		{
			got = notification;
		}
	}

	[Fact]
	public void CentresOnHalfTheScreenInWholePixels()
	{
		Game.Start("username=Ann");
		Screen.SetResolution(481, 803, true);
		// 481/2 and 803/2 in whole pixels are 240 and 401; less the 32 that Setup gives varrealx
		// and varrealy, that is (208,369).
		Assert.Contains("GUITexture (208,369,64,64)", Game.Frame(""));
	}

	[Fact]
	public void TouchOnItAimsAndPosts()
	{
		Game.Start("username=Ann");
		Observer observer = new Observer();
		NotificationCenter.DefaultCenter().AddObserver(observer, "Aiming");
		// (240,400) lies in the inset, 208 to 272 by 368 to 432, so the crosshair aims; (10,10)
		// lies outside it.
		Assert.Contains("GUITexture (208,368,64,64) AimTexture", Game.Frame("touch 240 400"));
		Assert.Same(Host.Crosshair, observer.got.sender);
		Assert.Contains("GUITexture (208,368,64,64) AimNot", Game.Frame("touch 10 10"));
	}
}

public class MenuTests
{
	[Fact]
	public void NamePromptStoresTheName()
	{
		Game.Start();
		string name = "Player-" + SystemInfo.deviceUniqueIdentifier.Substring(0, 5);
		Assert.Contains("TextField (50,350,400,100) " + name + "\n", Game.Frame(""));
		// Host turns \\b into a backspace, so Bob then backspace adds Bo.
		Assert.Contains(name + "Bo\n", Game.Frame("type Bob\\b"));
		// Player- plus five characters is 12, Bo makes 14 and 17 digits make 31, cut to the first
		// 25.
		string cut = (name + "Bo12345678901234567").Substring(0, 25);
		Assert.Contains(" " + cut + "\n", Game.Frame("type 12345678901234567"));
		Assert.DoesNotContain("race_btn", Game.Frame("click 200 500"));
		Assert.Equal(cut, PlayerPrefs.GetString("username"));
		string next = Game.Frame("");
		Assert.Contains("race_btn", next);
		Assert.DoesNotContain("Your name ?", next);
		Game.Start("username=Ann");
		Assert.Contains("TextField (40,640,200,20) Ann\n", Game.Frame(""));
	}

	[Fact]
	public void RaceStoresTheEditedNameAndLoadsSelectcar()
	{
		Game.Start("username=Ann");
		// (100,650) lies in the name field (40,640,200,20), so the click focuses it and the next
		// frame's X is appended.
		Game.Frame("click 100 650");
		Game.Frame("type X");
		Assert.Contains("Application.LoadLevel selectcar", Game.Frame("click 100 200"));
		Assert.Equal("AnnX", PlayerPrefs.GetString("username"));
	}

	[Fact]
	public void StoreLinksExitAndEscape()
	{
		Game.Start("username=Ann");
		string rate = Game.Frame("click 70 700");
		Assert.Contains("Application.OpenURL https://play.google.com/store/apps/details?id=com.gamepublisher.transformerracing3d", rate);
		Assert.Contains("AudioSource.PlayClipAtPoint click_btn (0, 0, 0)", rate);
		Assert.Contains("Application.OpenURL https://play.google.com/store/apps/developer?id=ExampleDeveloper", Game.Frame("click 240 700"));
		Assert.Contains("Application.Quit", Game.Frame("click 300 500"));
		Assert.Contains("Application.Quit", Game.Frame("key Escape"));
	}

	[Fact]
	public void HelpOpensAndBackReturns()
	{
		Game.Start("username=Ann");
		Assert.Contains("Label (150,190,30,20) HELP", Game.Frame("click 400 700"));
		Assert.DoesNotContain("race_btn", Game.Frame("click 400 660"));
		Assert.Contains("race_btn", Game.Frame(""));
	}

	[Fact]
	public void OptionsSetVolumeAndQuality()
	{
		Game.Start("username=Ann");
		Assert.Contains("OPTION", Game.Frame("click 200 400"));
		Game.Frame("click 240 350");
		// (175 − 100) / 300 puts the click a quarter of the way along the slider.
		Assert.Contains("HorizontalSlider (100,320,300,30) 0.25", Game.Frame("click 175 335"));
		Assert.Equal(0.25f, AudioListener.volume);
		Game.Frame("click 400 670");
		string video = Game.Frame("click 240 400");
		// The six quality buttons stack 50 pixels apart: 265 + 5 × 50 = 515.
		Assert.Contains("Button (140,265,200,50) Fastest", video);
		Assert.Contains("Button (140,515,200,50) Fantastic", video);
		// (240,440) falls in the fourth button, 415 to 465, so index 3 is set.
		Assert.Contains("QualitySettings.SetQualityLevel 3", Game.Frame("click 240 440"));
		Game.Frame("click 400 670");
		Assert.Contains("OPTION", Game.Frame(""));
		Game.Frame("click 400 670");
		Assert.Contains("race_btn", Game.Frame(""));
		// With ismainmenu false, Start opens straight on the options screen.
		Game.Start("username=Ann", ismainmenu: false);
		Assert.Contains("OPTION", Game.Frame(""));
	}

	[Fact]
	public void ChangeLanguageRelabelsOptions()
	{
		Game.Start("username=Ann");
		Game.Frame("send ChangeLanguage xx");
		Assert.Contains("Button (140,325,200,50) Audio\n", Game.Frame("click 200 400"));
		string options = Game.Frame("send ChangeLanguage rus");
		Assert.Contains("Button (140,325,200,50) Аудио", options);
		Assert.Contains("Button (140,375,200,50) Видео", options);
		Assert.Contains("Label (200,300,10,10) Громкость", Game.Frame("click 240 350"));
	}
}

public class LeaderboardTests
{
	[Fact]
	public async Task ShowsTheSentScoreInBothLists()
	{
		await using Microsoft.AspNetCore.Builder.WebApplication server = LeaderboardServer.Build(new string[2] { "--urls", "http://127.0.0.1:5181" });
		await server.StartAsync();
		// This client bypasses HttpClient.DefaultProxy, which an earlier Game.Start may have set,
		// and reaches the server directly.
		HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false });
		for (int score = 100; score <= 700; score += 100)
		{
			string name = Convert.ToBase64String(Encoding.UTF8.GetBytes("P" + score));
			// After the Base64 name come the score, level 0 and two more segments.
			await client.GetStringAsync("http://127.0.0.1:5181/leaderboardudid/savedata/transformerracing3d/d" + score + "/" + name + "/" + score + "/0//0");
		}
		// The Base64 of "Ян", 0K/QvQ==, holds a '/'.
		Game.Start("username=Ян\ntop_score=350", 5181);
		// Ranked by score, 350 is fifth of eight; the list shows ranks 2 to 8, with rows 40 pixels
		// apart (335, 455, 575).
		string mine = Game.Frame("click 200 300");
		Assert.Contains("Box (20,448,435,46) leaderboard_item_bg", mine);
		Assert.Contains("Label (40,335,30,20) 2\n", mine);
		Assert.Contains("Label (40,455,30,20) 5\nLabel (150,455,30,20) Ян\nLabel (360,455,30,20) 350\n", mine);
		Assert.Contains("Label (40,575,30,20) 8\n", mine);
		Game.Frame("click 150 660");
		Assert.Contains("Label (40,335,30,20) 1\nLabel (150,335,30,20) P700\n", Game.Frame(""));
		Game.Frame("click 400 670");
		Assert.Contains("race_btn", Game.Frame(""));
	}

	[Fact]
	public void RowsStayBlankWithNoServer()
	{
		Game.Start("username=Ann");
		string rows = Game.Frame("click 200 300");
		// With no server the rows show _ placeholders and no highlight box.
		Assert.Contains("Label (40,335,30,20) _\n", rows);
		Assert.DoesNotContain("leaderboard_item_bg", rows);
	}
}
