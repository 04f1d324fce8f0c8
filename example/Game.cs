// The engine's part for a console: one scene tree, the main scene started in it, frames of 1/60 s,
// and the typed commands of the start (see README.md). The tests drive the game through it too.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Godot;

public class Game
{
	public const double Frame = 1.0 / 60;
	public SceneTree Tree { get; } = new SceneTree();
	public bool Quit { get; private set; }
	public Node Scene => Tree.CurrentScene;
	Node shownScene;

	public Game(string mainScene = Scenes.MainMenu)
	{
		Scenes.Register();
		Tree.CurrentScene = GD.Load<PackedScene>(mainScene).Instantiate<Node>();
		Tree.Root.AddChild(Scene);
		PrintSceneChange();
	}

	public T Get<T>(string path) where T : class => Scene.GetNode<T>(path);

	public void Step(int frames = 1)
	{
		for (int i = 0; i < frames && !Quit; i++)
		{
			Quit = Tree._Process(Frame);
			PrintSceneChange();
		}
	}

	public void Press(string action) => Hold(action, true);
	public void Release(string action) => Hold(action, false);

	// Space is a key the scripts read directly; every other name is an input action.
	void Hold(string action, bool pressed)
	{
		if (action == "Space")
		{
			Input.ParseInputEvent(new InputEventKey { Keycode = Key.Space, Pressed = pressed });
		}
		else if (pressed)
		{
			Input.ActionPress(action);
		}
		else
		{
			Input.ActionRelease(action);
		}
	}

	// What a signal connection does: a button press, a body entering an area.
	public void Call(string path, string method, string argPath = null)
	{
		Scene.GetNode(path)?.Call(method, argPath == null ? new Variant[0] : new Variant[] { Scene.GetNode(argPath) });
	}

	public void Run(string line)
	{
		string[] words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToArray();
		int frames = 1;
		switch (words.FirstOrDefault())
		{
			case null:
				break;
			case "press" when words.Length == 2:
				Press(words[1]);
				break;
			case "release" when words.Length == 2:
				Release(words[1]);
				break;
			case "step" when words.Length == 1 || words.Length == 2 && int.TryParse(words[1], out frames):
				Step(frames);
				break;
			case "call" when words.Length == 3 || words.Length == 4:
				Call(words[1], words[2], words.ElementAtOrDefault(3));
				break;
			case "show":
				Show(Scene, ".");
				break;
			case "quit":
				Quit = true;
				break;
			default:
				Console.Error.WriteLine("commands: press ACTION | release ACTION | step [N] | call PATH METHOD [ARGPATH] | show | quit");
				break;
		}
	}

	// One line a node, with what a screen would show of it.
	void Show(Node node, string path)
	{
		string line = path + " " + node.GetType().Name;
		if (node is CanvasItem item)
		{
			line += item.Visible ? " visible" : " hidden";
		}
		if (node == Tree.Root.GuiGetFocusOwner())
		{
			line += " focused";
		}
		if (node is Label label)
		{
			line += $" text \"{label.Text}\"";
		}
		if (node is Godot.Range bar)
		{
			line += $" value {bar.Value}/{bar.MaxValue}";
		}
		if (node is Node2D body)
		{
			line += $" at {body.Position}";
		}
		if (node is AnimatedSprite2D sprite)
		{
			line += $" animation \"{sprite.Animation}\"";
		}
		Console.WriteLine(line);
		for (int i = 0; i < node.GetChildCount(); i++)
		{
			Node child = node.GetChild(i);
			Show(child, path == "." ? child.Name : path + "/" + child.Name);
		}
	}

	void PrintSceneChange()
	{
		if (Scene != shownScene)
		{
			shownScene = Scene;
			Console.WriteLine("scene: " + Scene.SceneFilePath);
		}
	}
}
