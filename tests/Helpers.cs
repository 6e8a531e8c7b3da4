/*
 * Shared test helpers. Play runs the built player as a child process with commands on its input
 * and returns all it printed, and it gives fresh data folders, free local addresses and paths in
 * the repository. ResourceServer is the xunit fixture for the "player" collection: it serves a
 * folder of the repository over HTTP on a free port until disposed. Scene builds the start scene
 * in process and runs frames, and it captures console output.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

// The player as the user drives it: commands in, printed lines out.
static class Play
{
    public static string Run(string data, string server, params string[] commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, StandardOutputEncoding = Encoding.UTF8 };
        // Player.dll is run by dotnet from the test output folder.
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
        start.ArgumentList.Add(data);
        // The player gets the server address through this environment variable.
        start.Environment["SERVER_BASE_URL"] = server;
        using (Process p = Process.Start(start))
        {
            // All commands are written at once and input is closed, so the player reaches end of
            // input and exits even without "quit".
            p.StandardInput.Write(string.Join("\n", commands) + "\n");
            p.StandardInput.Close();
            // Output is read to the end before waiting, so a full output pipe cannot block the
            // player.
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }
    }

    public static string NewData() { return Directory.CreateTempSubdirectory("ar-").FullName; }

    // an address on this machine where nothing listens
    public static string NoServer()
    {
        // Port 0 lets the system pick a free port; stopping the listener leaves nothing there,
        // though another process may take the port later.
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return "http://127.0.0.1:" + port;
    }

    public static string Repo(string path)
    {
        DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory);
        // Walks up from the test output folder to the folder holding ARApp.slnx; past the drive
        // root, d becomes null and the loop throws.
        while (!File.Exists(Path.Combine(d.FullName, "ARApp.slnx")))
        {
            d = d.Parent;
        }
        return Path.Combine(d.FullName, path);
    }
}

// The stand-in resource server, Python's http.server over stubs/resource-server, on 127.0.0.1.
public sealed class ResourceServer : IDisposable
{
    readonly Process process;
    public readonly string Url;

    public ResourceServer() : this(Play.Repo("stubs/resource-server")) { }

    internal ResourceServer(string directory)
    {
        // Takes a free port from NoServer.
        Url = Play.NoServer();
        string port = Url.Substring(Url.LastIndexOf(':') + 1);
        process = Process.Start(new ProcessStartInfo("python3", "-m http.server " + port + " --bind 127.0.0.1 --directory " + directory) { RedirectStandardError = true, RedirectStandardOutput = true });
        // The server's output is read in the background so its pipes never fill.
        process.BeginErrorReadLine();
        process.BeginOutputReadLine();
        // Polls up to 100 times at 100 ms, about ten seconds, until the port accepts; if it never
        // does, the constructor returns anyway.
        for (int i = 0; i < 100; i++)
        {
            try
            {
                new TcpClient("127.0.0.1", int.Parse(port)).Dispose();
                return;
            }
            catch (SocketException)
            {
                Thread.Sleep(100);
            }
        }
    }

    public void Dispose() { process.Kill(); }
}

/// <summary>
/// xunit makes one ResourceServer for all tests of the "player" collection.
/// </summary>
[CollectionDefinition("player")]
public class PlayerCollection : ICollectionFixture<ResourceServer> { }

// In-process runs share the engine's static state: one at a time.
[CollectionDefinition("engine")]
public class EngineCollection { }

static class Scene
{
    // a new scene with the start scene's camera and light
    public static string New()
    {
        string data = Play.NewData();
        Engine.Reset(data);
        // The same camera and light as Program.Main, but with no App object.
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0f, 1f, -10f);
        camera.AddComponent<Camera>();
        new GameObject("Directional Light").AddComponent<Light>();
        return data;
    }

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Engine.Frame();
        }
    }

    // what the engine prints while the action runs
    public static string Output(Action action)
    {
        // Console.Out is put back even when the action throws.
        TextWriter old = Console.Out;
        StringWriter w = new StringWriter();
        Console.SetOut(w);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(old);
        }
        return w.ToString();
    }
}
