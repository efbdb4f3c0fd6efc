// What every test shares: a fresh data folder, its own game server stand-in on a free port, the
// player started through its scenes, and what the scripts print.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "gm-data-" + Guid.NewGuid().ToString("N"));
	protected readonly string serverDir = Path.Combine(Path.GetTempPath(), "gm-server-" + Guid.NewGuid().ToString("N"));
	protected GameServer.Server server;
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	readonly int port;

	protected GameTest()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port);
		Console.SetOut(output);
		Engine.Reset();
		BBStaticData.alreadyShowedStartingMessage = false;
		BBStaticData.sceneToLoad = string.Empty;
		CompiledGameMailMenu.isCompiledGame = false;
		CompiledAppController.gotAreaRequestForType = BBStaticData.GameType.FPS;
		StartServer();
	}

	protected void StartServer() { server = new GameServer.Server(port, serverDir); server.Start(); }
	protected void StopServer() { server.Stop(); }

	/// <summary>Starts the player at build index 0, as `dotnet run --project player` does.</summary>
	protected void Start() { Player.Game.Start(new string[0]); }

	/// <summary>Runs player commands, each followed by a frame.</summary>
	protected void Do(params string[] lines) { foreach (string l in lines) Player.Game.Do(l); }

	protected string Printed { get { return output.ToString(); } }
	protected GameObject Find(string name) { return Engine.Named(name).FirstOrDefault(); }
	protected T Get<T>(string name) { return Find(name).GetComponent<T>(); }
	protected string Scene { get { return Engine.ActiveScene; } }

	protected void SetNick(string nick) { PlayerPrefs.SetString("PlayerNickName", nick); PlayerPrefs.SetString("countryCode", "US"); }

	/// <summary>A file in the server stand-in's folder, as its keeper would write it.</summary>
	protected void ServerFile(string path, string text)
	{
		string full = Path.Combine(serverDir, path);
		Directory.CreateDirectory(Path.GetDirectoryName(full));
		File.WriteAllText(full, text);
	}

	public void Dispose()
	{
		server.Stop();
		Console.SetOut(console);
		Engine.Reset();
		try { Directory.Delete(dataDir, true); Directory.Delete(serverDir, true); } catch (IOException) { }
	}
}
