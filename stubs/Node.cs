// Stand-in for the Godot engine and its C# API, used because the engine can't run here.
// The node tree, groups, paths, ready and process order, deferred free and scene change.
using System;
using System.Collections.Generic;

namespace Godot
{
	public class Node : GodotObject
	{
		static int serial;
		readonly List<Node> children = new List<Node>();
		readonly HashSet<string> groups = new HashSet<string>();
		Node parent;
		SceneTree tree;
		bool isReady;

		public StringName Name { get; set; } = "";
		public string SceneFilePath { get; set; } = "";

		public virtual void _Ready() { }
		public virtual void _Process(double delta) { }

		public SceneTree GetTree() => tree;
		public bool IsInsideTree() => tree != null;
		public double GetProcessDeltaTime() => tree?.ProcessDelta ?? 0;
		public Node GetParent() => parent;
		public T GetParent<T>() where T : class => (T)(object)parent;
		public int GetChildCount() => children.Count;
		public T GetChild<T>(int idx) where T : class => (T)(object)GetChild(idx);

		public Node GetChild(int idx)
		{
			if (idx < 0 || idx >= children.Count)
			{
				GD.PushError($"Index {idx} is out of bounds ({children.Count}) in {Name}.GetChild.");
				return null;
			}
			return children[idx];
		}

		/// <summary>Adds a child; a subtree that enters the tree is readied at once, children before parents.</summary>
		public void AddChild(Node node)
		{
			if (string.IsNullOrEmpty(node.Name) || children.Exists(c => c.Name == node.Name))
			{
				node.Name = "@" + (string.IsNullOrEmpty(node.Name) ? node.GetType().Name : node.Name) + "@" + ++serial;
			}
			children.Add(node);
			node.parent = this;
			if (tree != null)
			{
				node.Enter(tree);
				node.PropagateReady();
			}
		}

		public void RemoveChild(Node node)
		{
			if (children.Remove(node))
			{
				node.parent = null;
				node.Enter(null);
			}
		}

		public void QueueFree()
		{
			if (tree != null)
			{
				tree.QueueDelete(this);
			}
			else
			{
				parent?.RemoveChild(this);
			}
		}

		public void AddToGroup(StringName group) => groups.Add(group);
		public void RemoveFromGroup(StringName group) => groups.Remove(group);
		public bool IsInGroup(StringName group) => groups.Contains(group);

		public NodePath GetPath()
		{
			if (tree == null)
			{
				GD.PushError("Cannot get path of node as it is not in a scene tree.");
				return "";
			}
			return parent == null ? "/" + Name : parent.GetPath() + "/" + Name;
		}

		public T GetNode<T>(NodePath path) where T : class => (T)(object)GetNode(path);

		/// <summary>Follows a relative ("a/b", "..", ".") or absolute ("/root/...") path; prints an error and gives null where nothing is.</summary>
		public Node GetNode(NodePath path)
		{
			string text = path;
			string[] parts = text.Split('/', StringSplitOptions.RemoveEmptyEntries);
			Node node = this;
			int first = 0;
			if (text.StartsWith("/"))
			{
				node = parts.Length > 0 && tree != null && parts[0] == (string)tree.Root.Name ? tree.Root : null;
				first = 1;
			}
			for (int i = first; i < parts.Length && node != null; i++)
			{
				string part = parts[i];
				node = part == "." ? node : part == ".." ? node.parent : node.children.Find(c => (string)c.Name == part);
			}
			if (node == null || parts.Length == 0)
			{
				GD.PushError($"Node not found: \"{text}\" (relative to \"{Name}\").");
				return null;
			}
			return node;
		}

		public override string ToString() => $"{Name}:<{GetType().Name}>";

		internal void Enter(SceneTree newTree)
		{
			tree = newTree;
			foreach (Node child in children)
			{
				child.Enter(newTree);
			}
		}

		internal void PropagateReady()
		{
			for (int i = 0; i < children.Count; i++)
			{
				children[i].PropagateReady();
			}
			if (!isReady && tree != null)
			{
				isReady = true;
				Run(_Ready);
			}
		}

		internal void CollectProcessOrder(List<Node> order)
		{
			order.Add(this);
			foreach (Node child in children)
			{
				child.CollectProcessOrder(order);
			}
		}

		// An exception from a script's callback is printed and the frame goes on, as the engine does.
		internal static void Run(Action callback)
		{
			try
			{
				callback();
			}
			catch (Exception e)
			{
				GD.PushError(e);
			}
		}
	}

	public class Window : Node
	{
		Control focusOwner;

		public Control GuiGetFocusOwner() => focusOwner;
		internal void SetFocus(Control control) => focusOwner = control;
	}

	public class SceneTree
	{
		readonly List<Node> deleteQueue = new List<Node>();
		PackedScene nextScene;
		bool quitRequested;

		public Window Root { get; } = new Window { Name = "root" };
		public Node CurrentScene { get; set; }
		internal double ProcessDelta { get; private set; }

		public SceneTree()
		{
			Input.Reset();
			Root.Enter(this);
		}

		/// <summary>Swaps the current scene for the one at path at the end of the frame; a path with no scene changes nothing.</summary>
		public Error ChangeSceneToFile(string path)
		{
			PackedScene scene = GD.Load<PackedScene>(path);
			if (scene == null)
			{
				return Error.CantOpen;
			}
			nextScene = scene;
			return Error.Ok;
		}

		public Error ReloadCurrentScene() => ChangeSceneToFile(CurrentScene?.SceneFilePath);

		public void Quit(int exitCode = 0) => quitRequested = true;

		/// <summary>
		/// One frame, as the engine's main loop runs it: _Process on every node in the tree, parents
		/// before children, then the queued nodes are freed, then the scene is swapped. True once Quit
		/// has been called.
		/// </summary>
		public bool _Process(double delta)
		{
			ProcessDelta = delta;
			Input.NextFrame();
			List<Node> order = new List<Node>();
			Root.CollectProcessOrder(order);
			foreach (Node node in order)
			{
				if (node.GetTree() == this)
				{
					Node.Run(() => node._Process(delta));
				}
			}
			foreach (Node node in deleteQueue)
			{
				node.GetParent()?.RemoveChild(node);
			}
			deleteQueue.Clear();
			if (nextScene != null)
			{
				if (CurrentScene != null)
				{
					Root.RemoveChild(CurrentScene);
				}
				CurrentScene = nextScene.Instantiate<Node>();
				nextScene = null;
				Root.AddChild(CurrentScene);
			}
			return quitRequested;
		}

		internal void QueueDelete(Node node)
		{
			if (!deleteQueue.Contains(node))
			{
				deleteQueue.Add(node);
			}
		}
	}
}
