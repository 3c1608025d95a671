// The start. Unity hosts the game: this does Unity's part for the main scene, the objects
// "GameManager" (tag GameController) and "nativeManager" (the native bridge), with the loading icon
// and the login panel (Panels.cs). It starts the game server's stand-in on this machine and points
// the "server" setting at it, then plays frames until the login shows the nickname input of a new
// player, or ten seconds have passed.
using System.Reflection;
using UnityEngine;
using static Panels;

static class Program
{
	static void Main()
	{
		using (GameServer server = new GameServer())
		{
			Resources.Add("server", new TextAsset(System.Text.Encoding.ASCII.GetBytes("localhost:" + server.Port), "server"));
			LoadingIcon();
			Login();
			Manager();
			bool shown = EngineLoop.RunUntil(() => GameObject.Find("idIputPanel") != null, 600);
			login_script login = GameObject.FindGameObjectWithTag("LOGIN_PANEL").GetComponent<login_script>();
			object step = typeof(login_script).GetField("nLoginProcess", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(login);
			Debug.Log("frames played: " + Time.frameCount);
			Debug.Log("notice checked: " + login.bRecvCheckNotify + " (server version " + netManager.Instance.m_iServerVersion + ", this client " + netManager.m_iCurVersion + ")");
			Debug.Log("login step: " + step + ", nickname input shown: " + shown);
		}
	}
}
