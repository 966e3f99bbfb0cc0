/*
 * Drives the game from typed commands: Run splits a line into words, and Command turns the first
 * word into Engine input or into SendMessage calls on objects found by path. Engine input covers
 * mouse state, queued keys and broadcast messages. Then it steps frames at a fixed length. Objects
 * are matched by the tail of their slash-joined hierarchy path, and only active ones count. Board
 * rows and columns become screen points through the BlockManager's camera, so taps and swaps reach
 * the game through its own mouse handling. Boot resets the shared static Engine and loads the
 * Start scene, so it has to come before any command.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The player's part of Unity and NGUI: turns each typed command into the input they would deliver
/// (frames, touches on buttons, drags on the board, keys, pause) and prints the screen as text.
/// </summary>
public class Player
{
	/// <summary>
	/// Every Engine.Step gets this same length, so "frames 60" steps one second's worth of frames.
	/// </summary>
	public const float FrameTime = 1f / 60f;
	readonly TextWriter output;

	public Player(TextWriter output)
	{
		this.output = output;
	}

	/// <summary>
	/// A fresh engine with every scene's builder, in the "Start" scene.
	/// </summary>
	public void Boot()
	{
		Engine.Reset();
		// Engine output goes to the same writer as the player's replies, so both appear in one
		// stream in order.
		Engine.Out = output;
		Scenes.Register();
		Engine.LoadScene("Start");
	}

	public void Run(string line)
	{
		// Empty entries are dropped, so runs of spaces count as one, and a line that is blank or
		// starts with # does nothing.
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
		{
			return;
		}
		// A missing word (an IndexOutOfRangeException on words[n]) or a word that is not a number
		// (a FormatException from int.Parse) prints that command's usage and keeps the session
		// going; any other exception propagates.
		try
		{
			Command(words);
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			output.WriteLine("usage: " + Usage(words[0]));
		}
	}

	void Command(string[] words)
	{
		GameObject target;
		switch (words[0])
		{
		case "frames":
			Frames(int.Parse(words[1]));
			break;
		case "click":
			// The press, release and click sequence goes only to an object that is found and whose
			// collider is not switched off; DontRequireReceiver lets objects without handlers
			// ignore it.
			if ((target = Find(words[1])) != null && Touchable(target))
			{
				target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
				target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			}
			break;
		case "press":
		case "release":
			// Sends a single OnPress with no collider check, so a hold can begin and end across
			// other commands.
			if ((target = Find(words[1])) != null)
			{
				target.SendMessage("OnPress", words[0] == "press", SendMessageOptions.DontRequireReceiver);
			}
			break;
		case "swap":
			if (NoBoard())
			{
				break;
			}
			Swap(int.Parse(words[1]), int.Parse(words[2]), words[3]);
			break;
		case "tap":
			// Without coordinates, tap hits the screen centre and needs no board; "tap 3" with
			// only one number also counts as having no coordinates.
			if (words.Length > 2 && NoBoard())
			{
				break;
			}
			Vector3 position = words.Length > 2 ? BlockPosition(int.Parse(words[1]), int.Parse(words[2])) : new Vector3(Screen.width / 2, Screen.height / 2, 0);
			// Two frames: in the first the button goes down and is held, and in the second it
			// comes up, so scripts that poll Input see the down and the up on separate frames.
			Mouse(position, true, true, false);
			Mouse(position, false, false, true);
			break;
		case "key":
			if (words[1] != "escape")
			{
				output.WriteLine("usage: " + Usage("key"));
				break;
			}
			// The key is queued, then exactly one frame runs; Engine.Step clears input at the end
			// of the frame, so the key is seen only in that frame.
			Engine.SetKeyDown(KeyCode.Escape);
			Frames(1);
			break;
		case "dialog":
			ObveZa.Android.AndroidBackButton dialog = (ObveZa.Android.AndroidBackButton)UnityEngine.Object.FindObjectOfType(typeof(ObveZa.Android.AndroidBackButton));
			// The command needs a back-key dialog that is both present and showing before yes, no
			// or neutral is passed to it.
			if (dialog == null || !dialog.isShowing)
			{
				output.WriteLine("no back-key dialog open");
			}
			else if (words[1] == "yes")
			{
				dialog.PressPositive();
			}
			else if (words[1] == "no")
			{
				dialog.PressNegative();
			}
			else if (words[1] == "neutral")
			{
				dialog.PressNeutral();
			}
			else
			{
				output.WriteLine("usage: " + Usage("dialog"));
			}
			break;
		case "input":
			if ((target = Find(words[1])) != null)
			{
				// The text is every word after the path, joined by single spaces, so a run of
				// spaces in the line shrinks to one; the target must carry a UIInput.
				target.GetComponent<UIInput>().text = string.Join(" ", words.Skip(2));
			}
			break;
		case "pause":
		case "resume":
			Engine.Broadcast("OnApplicationPause", words[0] == "pause");
			break;
		case "quit":
			// After the quit request, up to 600 frames (ten seconds at FrameTime) run until the
			// engine records the quit; the read loop in Program then stops as well.
			MainManager.instance.ApplicationQuit();
			for (int i = 0; i < 600 && !Engine.QuitRequested; i++)
			{
				Frames(1);
			}
			break;
		case "show":
			Show(words.Length > 1 ? words[1] : null);
			break;
		case "board":
			Board();
			break;
		default:
			output.WriteLine("unknown command: " + words[0] + " (frames, click, press, release, swap, tap, key, dialog, input, pause, resume, quit, show, board)");
			break;
		}
	}

	/// <summary>
	/// Commands without a usage of their own, such as click or show, fall back to "NAME PATH".
	/// </summary>
	static string Usage(string command)
	{
		switch (command)
		{
		case "frames": return "frames N";
		case "swap": return "swap ROW COL up|down|left|right";
		case "tap": return "tap [ROW COL]";
		case "key": return "key escape";
		case "dialog": return "dialog yes|no|neutral";
		case "input": return "input PATH TEXT";
		default: return command + " PATH";
		}
	}

	public void Frames(int count)
	{
		// Stops early once quit has been requested, so no frame runs after the game has quit.
		for (int i = 0; i < count && !Engine.QuitRequested; i++)
		{
			Engine.Step(FrameTime);
		}
	}

	/// <summary>
	/// Replaces the whole mouse state, then runs one frame with it.
	/// </summary>
	void Mouse(Vector3 position, bool down, bool held, bool up)
	{
		Engine.SetMouse(position, down, held, up);
		Frames(1);
	}

	/// <summary>
	/// Mouse down on the block, a drag onto its neighbour, then up, as a finger swipes.
	/// </summary>
	void Swap(int row, int col, string direction)
	{
		// Only the four direction words move the target; any other word leaves it on the same
		// block and prints usage. For example, "swap 2 3 left" drags from row 2, column 3 to row
		// 2, column 2.
		int toRow = row + (direction == "down" ? 1 : direction == "up" ? -1 : 0);
		int toCol = col + (direction == "right" ? 1 : direction == "left" ? -1 : 0);
		if (toRow == row && toCol == col)
		{
			output.WriteLine("usage: " + Usage("swap"));
			return;
		}
		Vector3 from = BlockPosition(row, col);
		Vector3 to = BlockPosition(toRow, toCol);
		// Three frames: pressed on the source, held while moved onto the neighbour, then released
		// there, so a move is seen between the down and the up.
		Mouse(from, true, true, false);
		Mouse(to, false, true, false);
		Mouse(to, false, false, true);
	}

	/// <summary>
	/// The screen point of a board block; a neighbour off the board lies one block step beyond the edge.
	/// </summary>
	static Vector3 BlockPosition(int row, int col)
	{
		// Clamps the cell into the board and takes that cell's screen point. On each axis that was
		// out of range, it adds one cell step: the screen span from the first block to the last,
		// divided by the number of gaps. For example, with 6 columns spanning 500 px, column -1
		// lies 100 px left of column 0. Math.Max keeps a single-row or single-column board from
		// dividing by zero. A BlockManager must exist, which is why callers check NoBoard first.
		BlockManager manager = (BlockManager)UnityEngine.Object.FindObjectOfType(typeof(BlockManager));
		int y = Math.Clamp(row, 0, manager.blockTotalY - 1);
		int x = Math.Clamp(col, 0, manager.blockTotalX - 1);
		Vector3 point = manager.eyeCamera.WorldToScreenPoint(manager.blocks[y, x].transform.position);
		Vector3 step = manager.eyeCamera.WorldToScreenPoint(manager.blocks[manager.blockTotalY - 1, manager.blockTotalX - 1].transform.position)
			- manager.eyeCamera.WorldToScreenPoint(manager.blocks[0, 0].transform.position);
		point.x += (col - x) * step.x / Math.Max(1, manager.blockTotalX - 1);
		point.y += (row - y) * step.y / Math.Max(1, manager.blockTotalY - 1);
		return point;
	}

	/// <summary>
	/// Joins names from the root down, so C under B under A gives "A/B/C".
	/// </summary>
	public static string PathOf(GameObject gameObject)
	{
		string path = gameObject.name;
		for (Transform parent = gameObject.transform.parent; parent != null; parent = parent.parent)
		{
			path = parent.name + "/" + path;
		}
		return path;
	}

	static bool Matches(GameObject gameObject, string path)
	{
		string full = PathOf(gameObject);
		// The match must be the whole path or a suffix that starts at a slash, so "Button" matches
		// "Panel/Button" but not "Panel/OkButton".
		return full == path || full.EndsWith("/" + path);
	}

	/// <summary>
	/// The first active object whose path ends with the given path.
	/// </summary>
	public GameObject Find(string path)
	{
		// When several active objects end with the path, the order of Engine.Objects decides which
		// one is returned.
		GameObject found = Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && Matches(o, path));
		if (found == null)
		{
			output.WriteLine("no active object " + path);
		}
		return found;
	}

	/// <summary>
	/// NGUI's camera touches an object through its collider: one that is switched off takes no touch.
	/// </summary>
	bool Touchable(GameObject target)
	{
		// An object with no collider counts as touchable.
		Collider collider = target.GetComponent<Collider>();
		if (collider != null && !collider.enabled)
		{
			output.WriteLine(PathOf(target) + " takes no touch");
			return false;
		}
		return true;
	}

	void Show(string path)
	{
		output.WriteLine("scene: " + Application.loadedLevelName);
		List<string> windows = new List<string>();
		foreach (GameObject o in Engine.Objects.ToList())
		{
			if (!o.activeInHierarchy)
			{
				continue;
			}
			string full = PathOf(o);
			// The filter keeps paths that equal it, lie under it, pass through it or end with it,
			// always at slash boundaries; with no filter every active object is listed.
			if (path != null && !(full == path || full.StartsWith(path + "/") || full.Contains("/" + path + "/") || full.EndsWith("/" + path)))
			{
				continue;
			}
			StringBuilder line = new StringBuilder();
			UILabel label = o.GetComponent<UILabel>();
			if (label != null)
			{
				// Newlines are escaped so each object stays on one output line, and null text
				// prints as an empty string.
				line.Append(" \"" + (label.text ?? "").Replace("\n", "\\n") + "\"");
			}
			UISprite sprite = o.GetComponent<UISprite>();
			if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
			{
				line.Append(" [" + sprite.spriteName + "]");
			}
			UIWidget widget = o.GetComponent<UIWidget>();
			if (widget != null && widget.alpha < 1)
			{
				// Shown only below 1, clamped to 0..1 and rounded to two places, so 0.456 prints
				// as 0.46.
				line.Append(" alpha " + Mathf.Clamp01(widget.alpha).ToString("0.##"));
			}
			UIPanel panel = o.GetComponent<UIPanel>();
			if (panel != null && panel.alpha < 1)
			{
				line.Append(" panel alpha " + Mathf.Clamp01(panel.alpha).ToString("0.##"));
			}
			if (o.GetComponent<TouchMessage>() != null)
			{
				line.Append(" (button)");
			}
			if (line.Length > 0)
			{
				output.WriteLine("  " + full + line);
			}
			// This is checked even for objects that printed nothing, so a bare window still
			// appears in the final list.
			if (IsOpenWindow(o))
			{
				windows.Add(full);
			}
		}
		output.WriteLine("windows open: " + (windows.Count == 0 ? "none" : string.Join(", ", windows)));
	}

	/// <summary>
	/// A MessageWindow counts by its openFlag and a ResultWindow always counts. Any other Window
	/// counts only while its vertical scale is above half, so one scaled down to hide it counts as
	/// closed.
	/// </summary>
	static bool IsOpenWindow(GameObject o)
	{
		MessageWindow message = o.GetComponent<MessageWindow>();
		if (message != null)
		{
			return message.openFlag;
		}
		if (o.GetComponent<ResultWindow>() != null)
		{
			return true;
		}
		return o.GetComponent<Window>() != null && o.transform.localScale.y > 0.5f;
	}

	bool NoBoard()
	{
		BlockManager manager = (BlockManager)UnityEngine.Object.FindObjectOfType(typeof(BlockManager));
		// No BlockManager, or one whose blocks array is not set yet, means there is no board to
		// act on.
		if (manager == null || manager.blocks == null)
		{
			output.WriteLine("no board");
			return true;
		}
		return false;
	}

	void Board()
	{
		if (NoBoard())
		{
			return;
		}
		BlockManager manager = (BlockManager)UnityEngine.Object.FindObjectOfType(typeof(BlockManager));
		// Rows print from top to bottom as y grows, and each cell shows as type:colour with the
		// type padded to width 2.
		output.WriteLine("type:colour, row 0 at the top");
		for (int y = 0; y < manager.blockTotalY; y++)
		{
			StringBuilder line = new StringBuilder();
			for (int x = 0; x < manager.blockTotalX; x++)
			{
				Block block = manager.blocks[y, x];
				line.Append(string.Format(" {0,2}:{1}", block.type, block.blockColor));
			}
			output.WriteLine(line.ToString());
		}
	}
}
