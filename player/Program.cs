// The start: does the Unity player's part and no more. It builds the start scene the app expects
// (a camera tagged MainCamera, a Directional Light, a GameObject with AppStarter), runs the frame loop,
// takes the user's touches and keys as typed commands (one a line; each runs one frame after it) and
// prints the screen on request. Usage: Player [data folder]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		Console.OutputEncoding = Encoding.UTF8;
		// Without an argument the data folder is ar-player under the user's local application
		// data, and Engine.Reset is given it before any object is made.
		string data = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ar-player");
		Engine.Reset(data);
		GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.transform.position = new Vector3(0f, 1f, -10f);
		camera.AddComponent<Camera>();
		new GameObject("Directional Light").AddComponent<Light>();
		// the app keeps its UI under its own object: out of the AR camera's sight
		GameObject app = new GameObject("App");
		app.transform.position = new Vector3(0f, 0f, -1000f);
		app.AddComponent<AppStarter>();
		string line;
		// Input ends the loop, and so does a quit request from a "quit" command or
		// Application.Quit during a frame; Engine.Quit runs in both cases.
		while (!Engine.quitAsked && (line = Console.ReadLine()) != null)
		{
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length > 0)
			{
				// Bad numbers, unknown key names and missing words raise these exceptions; they
				// are reported and the loop reads on, while any other exception ends the program.
				try
				{
					Run(w);
				}
				catch (Exception e) when (e is FormatException || e is OverflowException || e is ArgumentException || e is IndexOutOfRangeException)
				{
					Console.WriteLine("bad command: " + line);
				}
			}
		}
		Engine.Quit();
		return 0;
	}

	static void Run(string[] w)
	{
		// Every command, even an unknown one, is followed by one frame; "frames N" only changes
		// the count, so "frames 0" or a negative N runs none.
		int frames = 1;
		Vector2 center = new Vector2(Screen.width / 2f, Screen.height / 2f);
		// Two fixed fingers 200 pixels apart across the centre; at 1280x720 they are (540,360) and
		// (740,360), the same points GestureTests uses.
		Vector2 left = new Vector2(center.x - 100f, center.y), right = new Vector2(center.x + 100f, center.y);
		switch (w[0])
		{
			case "frames":
				frames = int.Parse(w[1]);
				break;
			case "click":
				// Names may hold spaces: the remaining words are joined again with single spaces.
				Click(string.Join(" ", w, 1, w.Length - 1));
				break;
			case "key":
				Engine.keys.Add(Enum.Parse<KeyCode>(w[1]));
				break;
			case "tap":
				FingerGestures.Tap(Point(w, 1));
				break;
			case "twotap":
				FingerGestures.TwoFingerTap(Point(w, 1));
				break;
			case "drag":
				// Takes two points, from words 1-2 and 3-4.
				FingerGestures.Drag(Point(w, 1), Point(w, 3));
				break;
			case "pinch":
				// Pinch and twist give only the amount; the fingers are always left and right.
				FingerGestures.Pinch(left, right, Number(w[1]));
				break;
			case "twodrag":
				FingerGestures.TwoFingerDrag(center, Point(w, 1));
				break;
			case "twist":
				FingerGestures.Twist(left, right, Number(w[1]));
				break;
			case "screen":
				PrintScreen();
				break;
			case "quit":
				Engine.quitAsked = true;
				break;
			default:
				Console.WriteLine("unknown command: " + w[0]);
				break;
		}
		// Checking quitAsked stops the run as soon as the command or a frame asks to quit.
		for (int i = 0; i < frames && !Engine.quitAsked; i++)
		{
			Engine.Frame();
		}
	}

	/// <summary>
	/// Invariant culture, so "1.5" parses the same on any machine locale.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	static Vector2 Point(string[] w, int at) { return new Vector2(Number(w[at]), Number(w[at + 1])); }
	/// <summary>
	/// Rounds to two places; adding 0.0 turns a negative zero into zero, so -0.004 prints "0" and
	/// not "-0".
	/// </summary>
	static string F(float f) { return (Math.Round(f, 2) + 0.0).ToString(CultureInfo.InvariantCulture); }
	static string V(Vector3 v) { return "(" + F(v.x) + "," + F(v.y) + "," + F(v.z) + ")"; }

	// click NAME [K]: the K-th active object of that name is touched
	static void Click(string args)
	{
		// "Ok 2" gives k=2 and name "Ok"; "Ok" alone gives k=1. Requiring space > 0 keeps the name
		// from being empty.
		int k = 1, space = args.LastIndexOf(' ');
		if (space > 0 && int.TryParse(args.Substring(space + 1), out k))
		{
			args = args.Substring(0, space);
		}
		else
		{
			// TryParse leaves k at 0 when it fails, so k must be set back to 1 here.
			k = 1;
		}
		foreach (GameObject go in Engine.objects.ToArray())
		{
			// Counts matches in Engine.objects order; with K of 0 or less, --k never reaches 0, so
			// nothing is clicked.
			if (go.name == args && go.activeInHierarchy && --k == 0)
			{
				Engine.Click(go);
				return;
			}
		}
		Console.WriteLine("no active object " + args);
	}

	static void PrintScreen()
	{
		// Each dump starts with "--- screen", which the tests use to split the output into
		// screens.
		Console.WriteLine("--- screen " + Screen.width + "x" + Screen.height + " at " + F((float)Engine.time) + "s");
		List<string> roots = new List<string>();
		foreach (GameObject go in Engine.objects)
		{
			// Each root is listed by name and its UI tree is printed.
			if (go.transform.parent == null)
			{
				roots.Add(go.name);
				UI(go, 0);
			}
		}
		foreach (string label in Engine.gui)
		{
			Console.WriteLine("gui: " + label);
		}
		Console.WriteLine("objects: " + string.Join(", ", roots));
		foreach (GameObject go in Engine.objects)
		{
			// For each active object whose name starts with ModelRoot, prints every child model's
			// local transform, its screen point through the main camera and its playing clip, then
			// the world positions of that model's children.
			if (go.name.StartsWith("ModelRoot") && go.activeInHierarchy)
			{
				Console.WriteLine("model root: " + go.name);
				foreach (Transform t in go.transform.children)
				{
					Animation ani = t.GetComponent<Animation>();
					Vector3 at = Camera.main.WorldToScreenPoint(t.position);
					Console.WriteLine("  " + t.gameObject.name + " pos=" + V(t.localPosition) + " rot=" + V(t.localRotation.eulerAngles) + " scale=" + V(t.localScale)
						+ " screen=(" + F(at.x) + "," + F(at.y) + ") clip=" + (ani != null && ani.Playing != null ? ani.Playing.name : "-"));
					foreach (Transform c in t.children)
					{
						Console.WriteLine("    " + c.gameObject.name + " pos=" + V(c.position));
					}
				}
			}
			// Audio is reported only for active objects.
			AudioSource audio = go.activeInHierarchy ? go.GetComponent<AudioSource>() : null;
			if (audio != null)
			{
				Console.WriteLine("audio " + go.name + ": volume=" + F(audio.volume) + " playing=" + string.Join(",", audio.Playing.ConvertAll(c => c.name)));
			}
		}
		Console.WriteLine("---");
	}

	// the active UI, one widget a line, indented as in the tree
	static void UI(GameObject go, int depth)
	{
		// Returning before the loop skips the whole inactive subtree, children included.
		if (!go.activeInHierarchy)
		{
			return;
		}
		UIPanel panel = go.GetComponent<UIPanel>();
		UIWidget w = go.GetComponent<UIWidget>();
		// A null info keeps this object off the list, but its children are still visited.
		string info = null;
		if (panel != null)
		{
			info = " panel depth=" + panel.depth + " pos=" + V(go.transform.localPosition);
		}
		else if (w == null)
		{
			// A plain object is listed, with no details, only when it has a UIEventListener.
			info = go.GetComponent<UIEventListener>() != null ? "" : null;
		}
		else if (w.enabled && go.name != "UIMaskCollider")
		{
			string colour = " colour=(" + F(w.color.r) + "," + F(w.color.g) + "," + F(w.color.b) + "," + F(w.color.a) + ")";
			if (w is UISprite s)
			{
				info = " sprite=" + s.spriteName + " fill=" + F(s.fillAmount) + colour;
			}
			else if (w is UILabel l)
			{
				info = " label=" + l.text + colour;
			}
			else if (w is UITexture t)
			{
				info = " texture=" + (t.mainTexture == null ? "none" : t.mainTexture.width + "x" + t.mainTexture.height) + " size=" + t.width + "x" + t.height;
			}
		}
		if (info != null)
		{
			// Two spaces of indent per level of depth.
			Console.WriteLine("ui " + new string(' ', depth * 2) + go.name + info);
		}
		foreach (Transform child in go.transform.children)
		{
			UI(child.gameObject, depth + 1);
		}
	}
}
