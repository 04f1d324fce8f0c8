// Stand-in for the Godot engine and its C# API, used because the engine can't run here.
// Written from the scripts' calls: only the types and members that src/ and the host use.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Godot
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class ExportAttribute : Attribute { }

	public enum Error { Ok = 0, CantOpen = 19 }

	public struct Vector2
	{
		public float X;
		public float Y;
		public static readonly Vector2 Zero = new Vector2(0, 0);

		public Vector2(float x, float y)
		{
			X = x;
			Y = y;
		}

		public float Length() => MathF.Sqrt(X * X + Y * Y);
		public Vector2 Normalized() => Length() == 0 ? Zero : new Vector2(X / Length(), Y / Length());
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.X + b.X, a.Y + b.Y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.X - b.X, a.Y - b.Y);
		public static Vector2 operator *(Vector2 v, float s) => new Vector2(v.X * s, v.Y * s);
		public override string ToString() => $"({X}, {Y})";
	}

	public sealed class StringName
	{
		readonly string name;

		public StringName(string name)
		{
			this.name = name ?? "";
		}

		public static implicit operator StringName(string name) => new StringName(name);
		public static implicit operator string(StringName name) => name?.name;
		public static bool operator ==(StringName a, StringName b) => a?.name == b?.name;
		public static bool operator !=(StringName a, StringName b) => !(a == b);
		public override bool Equals(object obj) => obj is StringName other && other.name == name;
		public override int GetHashCode() => name.GetHashCode();
		public override string ToString() => name;
	}

	public sealed class NodePath
	{
		readonly string path;

		public NodePath(string path)
		{
			this.path = path ?? "";
		}

		public static implicit operator NodePath(string path) => new NodePath(path);
		public static implicit operator string(NodePath path) => path?.path;
		public override string ToString() => path;
	}

	/// <summary>Holds any value handed to or read from the engine.</summary>
	public readonly struct Variant
	{
		public object Obj { get; }

		Variant(object obj)
		{
			Obj = obj;
		}

		public static implicit operator Variant(bool value) => new Variant(value);
		public static implicit operator Variant(int value) => new Variant(value);
		public static implicit operator Variant(float value) => new Variant(value);
		public static implicit operator Variant(double value) => new Variant(value);
		public static implicit operator Variant(string value) => new Variant(value);
		public static implicit operator Variant(Vector2 value) => new Variant(value);
		public static implicit operator Variant(GodotObject value) => new Variant(value);
		public static explicit operator float(Variant value) => Convert.ToSingle(value.Obj);

		// Converts to the type a field or parameter wants, as the engine does when it assigns a property.
		internal object To(Type type) => Obj == null || type.IsInstanceOfType(Obj) ? Obj : Convert.ChangeType(Obj, type);
	}

	public class GodotObject
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// <summary>Sets a field or property by name, public or not, as a scene file sets exported values.</summary>
		public void Set(StringName property, Variant value)
		{
			for (Type type = GetType(); type != null; type = type.BaseType)
			{
				if (type.GetField(property, Members) is FieldInfo field)
				{
					field.SetValue(this, value.To(field.FieldType));
					return;
				}
				if (type.GetProperty(property, Members) is PropertyInfo prop)
				{
					prop.SetValue(this, value.To(prop.PropertyType));
					return;
				}
			}
			throw new ArgumentException($"{GetType().Name} has no property {property}");
		}

		/// <summary>Calls a method by name, public or not, as a signal connection does; what it throws is printed.</summary>
		public Variant Call(StringName method, params Variant[] args)
		{
			for (Type type = GetType(); type != null; type = type.BaseType)
			{
				foreach (MethodInfo info in type.GetMethods(Members))
				{
					ParameterInfo[] parameters = info.GetParameters();
					if (info.Name != method || parameters.Length != args.Length)
					{
						continue;
					}
					object[] values = new object[args.Length];
					for (int i = 0; i < args.Length; i++)
					{
						values[i] = args[i].To(parameters[i].ParameterType);
					}
					try
					{
						info.Invoke(this, values);
					}
					catch (TargetInvocationException e)
					{
						GD.PushError(e.InnerException);
					}
					return default;
				}
			}
			GD.PushError($"Method not found: {GetType().Name}.{method}");
			return default;
		}
	}

	public class Resource : GodotObject
	{
		static readonly Dictionary<string, Resource> cache = new Dictionary<string, Resource>();

		public string ResourcePath { get; private set; } = "";

		/// <summary>Gives this resource the path, so that GD.Load finds it there.</summary>
		public void TakeOverPath(string path)
		{
			ResourcePath = path;
			cache[path] = this;
		}

		internal static Resource Find(string path) => path != null && cache.TryGetValue(path, out Resource resource) ? resource : null;
	}

	/// <summary>A scene: since no scene files exist here, the host hands in how its node tree is built.</summary>
	public class PackedScene : Resource
	{
		readonly Func<Node> build;

		public PackedScene(Func<Node> build)
		{
			this.build = build;
		}

		public T Instantiate<T>() where T : class
		{
			Node root = build();
			root.SceneFilePath = ResourcePath;
			return (T)(object)root;
		}
	}

	public static class GD
	{
		public static void Print(params object[] what) => Console.WriteLine(string.Concat(what));

		public static void PushError(params object[] what) => Console.Error.WriteLine("ERROR: " + string.Concat(what));

		public static T Load<T>(string path) where T : class
		{
			Resource resource = Resource.Find(path);
			if (resource == null)
			{
				PushError($"Cannot open file '{path}'.");
			}
			return resource as T;
		}
	}

	public static class ProjectSettings
	{
		static readonly Dictionary<string, Variant> settings = new Dictionary<string, Variant>
		{
			["physics/2d/default_gravity"] = 980f,
		};

		public static Variant GetSetting(string name, Variant defaultValue = default) => settings.TryGetValue(name, out Variant value) ? value : defaultValue;
	}
}
