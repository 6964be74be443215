// The console host that plays Unity's part: it builds the scenes, loads MainMenuScene, and turns the
// commands typed on standard input into taps, drags, contacts and passing time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// Runs the game from a console. Start resets the engine, registers the scenes, loads MainMenuScene
/// and steps one frame. Main then passes each line of standard input to Execute, which splits the
/// line into words, runs one command inside Engine.Guard and steps one more frame. Press, drag and
/// release commands go to the object picked by the last down command: first to its pointer-handler
/// components, then to any Hook that Scenes registered for it. The enter and exit commands deliver
/// trigger messages the way physics contacts would.
/// </summary>
public static class Program
{
	// Where Unity's scene holds an EventTrigger: what a press, a release and a drag of the object call.
	public class Hook
	{
		public Action down, up, drag;
	}

	/// <summary>
	/// Filled by Scenes.Hook and emptied by Start. It is keyed by object, so a later Hook on the
	/// same object replaces the earlier one.
	/// </summary>
	public static Dictionary<GameObject, Hook> hooks = new Dictionary<GameObject, Hook>();
	/// <summary>
	/// Set by down and cleared by up. While it is null, Each and the contact commands do nothing.
	/// </summary>
	static GameObject pressed;
	/// <summary>
	/// One pointer is reused by every command, so its dragging flag and position carry over from
	/// one command to the next.
	/// </summary>
	static PointerEventData pointer = new PointerEventData();

	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Execute(line);
		}
	}

	public static void Start()
	{
		Engine.Reset();
		hooks.Clear();
		pressed = null;
		Scenes.Register();
		SceneManager.Load("MainMenuScene");
		Engine.Step();
	}

	// One command, then one frame.
	public static void Execute(string line)
	{
		// Text after # is dropped, and a quoted run stays one word with its quotes trimmed. For
		// example, click "Lid on Jug" # note gives the words click and Lid on Jug.
		List<string> words = Regex.Matches(line.Split('#')[0], "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToList();
		if (words.Count == 0)
		{
			return;
		}
		string arg = words.Count > 1 ? words[1] : null;
		Engine.RunStarts();
		Engine.Guard(() => Run(words[0], arg, words.Count > 2 ? words[2] : null));
		Engine.Step();
	}

	static void Run(string command, string arg, string number)
	{
		switch (command)
		{
			case "click":
				Find(arg).GetComponent<Button>().OnPointerClick(pointer);
				break;
			case "down":
				pressed = Find(arg);
				pointer.dragging = false;
				Each<IPointerDownHandler>(h => h.OnPointerDown(pointer), h => h.down);
				break;
			case "drag":
				// Each pass moves the mouse 4 units right and 4 up and runs one frame. So drag 260
				// moves it 1040 units on each axis over 260 frames, before Execute runs its own
				// frame.
				for (int i = 0; i < int.Parse(arg); i++)
				{
					pointer.dragging = true;
					Input.mousePosition += new Vector3(4, 4, 0);
					pointer.position = Input.mousePosition;
					Each<IDragHandler>(h => h.OnDrag(pointer), h => h.drag);
					Engine.Step();
				}
				break;
			case "up":
				Each<IPointerUpHandler>(h => h.OnPointerUp(pointer), h => h.up);
				pressed = null;
				break;
			case "enter":
			case "exit":
				// As the physics engine would: only a body touching a collider.
				Collider2D other = Find(arg).GetComponent<Collider2D>();
				// The pressed object needs a Rigidbody2D and the target needs a Collider2D.
				// Otherwise the command does nothing.
				if (pressed && pressed.GetComponent<Rigidbody2D>() != null && other != null)
				{
					pressed.SendMessage(command == "enter" ? "OnTriggerEnter2D" : "OnTriggerExit2D", other, SendMessageOptions.DontRequireReceiver);
				}
				break;
			case "swipe":
				Find(arg).GetComponent<HorizontalScrollSnap>().CurrentPage = int.Parse(number);
				break;
			case "key":
				Engine.key = (KeyCode)Enum.Parse(typeof(KeyCode), arg);
				break;
			case "wait":
				Engine.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
				break;
			case "show":
				Show(Find(arg));
				break;
			case "tree":
				Engine.Roots.ForEach(t => Tree(t, ""));
				break;
			default:
				throw new Exception("unknown command " + command);
		}
	}

	static GameObject Find(string name)
	{
		GameObject g = GameObject.Find(name);
		if (!g)
		{
			throw new Exception("no active object " + name);
		}
		return g;
	}

	/// <summary>
	/// Calls every component of the pressed object that implements T, then the matching Hook action
	/// if one is set.
	/// </summary>
	static void Each<T>(Action<T> handler, Func<Hook, Action> hook)
	{
		if (!pressed)
		{
			return;
		}
		pressed.GetComponents<T>().ToList().ForEach(handler);
		if (hooks.TryGetValue(pressed, out Hook h) && hook(h) != null)
		{
			hook(h)();
		}
	}

	static void Show(GameObject g)
	{
		Transform t = g.transform;
		Image image = g.GetComponent<Image>();
		Console.WriteLine(g.name + ": active=" + g.activeSelf + " sprite=" + (image && image.sprite ? image.sprite.name : "none")
			+ " pos=" + t.localPosition + " scale=" + t.localScale + " rot=" + Math.Round(t.localEulerAngles.z, 2)
			+ " alpha=" + (image ? Math.Round(image.color.a, 2) : 1) + " children=" + t.childCount);
	}

	static void Tree(Transform t, string indent)
	{
		Console.WriteLine(indent + t.name + (t.gameObject.activeSelf ? "" : " (inactive)"));
		foreach (Transform child in t)
		{
			Tree(child, indent + "  ");
		}
	}
}
