using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game started as example/ starts it, with the server stand-in on a free port of 127.0.0.1.
public class Game
{
    public static readonly string Server = "http://127.0.0.1:" + FreePort() + "/";
    static readonly string prefs = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.json");
    static int players;
    Host host;
    public string Start, Main, Phone;

    static Game()
    {
        new GameServer(new Uri(Server).Port);
        Environment.SetEnvironmentVariable("GAME_SERVER", Server);
        Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
    }

    public Game(bool savedLogin = false)
    {
        if (!savedLogin)
        {
            File.Delete(prefs);
        }
        Start = Capture(() =>
        {
            host = new Host();
            host.Show();
        });
    }

    public static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    string Capture(Action run)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            run();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    // Runs the commands as typed at the start; returns all that they printed.
    public string Do(params string[] commands)
    {
        return Capture(() => Array.ForEach(commands, c => host.Command(c)));
    }

    // Loads a scene as a script's LoadScene would, and shows it.
    public string Load(string scene)
    {
        SceneManager.LoadScene(scene);
        return Do("wait 0");
    }

    // A new player, signed up through the sign_up scene with a phone in international form and the referral code given,
    // then logged in by phone: on main.
    public static Game NewPlayer(string referral = "")
    {
        string phone = "+91" + Interlocked.Increment(ref players).ToString("D9");
        new Game().Do("click sign_up", "type nametxt Player" + players, "type mobile " + phone, "type password pw", "type confirm_password pw",
            "type email p" + players + "@example.com", "type refer_code " + referral, "click registeradd", "click cross_pop");
        return LogIn(phone);
    }

    public static Game LogIn(string phone, string password = "pw")
    {
        Game game = new Game { Phone = phone };
        game.Main = game.Do("type username " + phone, "type password " + password, "click login_btn");
        return game;
    }
}
