// Stand-in for the Godot engine and its C# API, used because the engine can't run here.
// The node types the scripts use, with the state they read and write; nothing is drawn and no
// physics runs.
namespace Godot
{
	public class CanvasItem : Node
	{
		public bool Visible { get; set; } = true;

		public void Hide() => Visible = false;
	}

	public class Control : CanvasItem
	{
		public void GrabFocus() => GetTree()?.Root.SetFocus(this);
		public void GrabClickFocus() => GrabFocus();
	}

	public class Button : Control { }
	public class TextureRect : Control { }

	public class Label : Control
	{
		public string Text { get; set; } = "";
	}

	public class Range : Control
	{
		public double Value { get; set; }
		public double MaxValue { get; set; } = 100;
	}

	public class ProgressBar : Range { }

	public class Node2D : CanvasItem
	{
		public Vector2 Position { get; set; }

		/// <summary>The position in the scene: its own added to its 2D parents'.</summary>
		public Vector2 GlobalPosition
		{
			get => GetParent() is Node2D parent ? parent.GlobalPosition + Position : Position;
			set => Position = GetParent() is Node2D parent ? value - parent.GlobalPosition : value;
		}
	}

	public class AnimatedSprite2D : Node2D
	{
		public StringName Animation { get; set; } = "default";
		public bool FlipH { get; set; }

		/// <summary>Plays the named animation, or the current one; nothing is drawn here.</summary>
		public void Play(StringName name = null)
		{
			if (!string.IsNullOrEmpty(name))
			{
				Animation = name;
			}
		}
	}

	public class CollisionShape2D : Node2D { }

	public class CollisionObject2D : Node2D
	{
		public uint CollisionLayer { get; set; } = 1;
		public uint CollisionMask { get; set; } = 1;

		public void SetCollisionLayerValue(int layerNumber, bool value) => CollisionLayer = SetBit(CollisionLayer, layerNumber, value);
		public void SetCollisionMaskValue(int layerNumber, bool value) => CollisionMask = SetBit(CollisionMask, layerNumber, value);

		static uint SetBit(uint bits, int layerNumber, bool value) => value ? bits | 1u << (layerNumber - 1) : bits & ~(1u << (layerNumber - 1));
	}

	public class Area2D : CollisionObject2D { }
	public class StaticBody2D : CollisionObject2D { }
	public class RigidBody2D : CollisionObject2D { }

	public class CharacterBody2D : CollisionObject2D
	{
		public Vector2 Velocity { get; set; }

		/// <summary>Moves by Velocity over the frame's delta; no collisions, since no physics server runs here.</summary>
		public bool MoveAndSlide()
		{
			Position += Velocity * (float)GetProcessDeltaTime();
			return false;
		}
	}
}
