// Stand-in for the Unity engine: only the types and members that the snake files and their host call.
namespace UnityEngine
{
	using System.Collections.Generic;
	using System.Linq;

	public struct Vector2Int
	{
		public int x;
		public int y;

		public Vector2Int(int x, int y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2Int zero => default;

		public static bool operator ==(Vector2Int a, Vector2Int b) => a.x == b.x && a.y == b.y;

		public static bool operator !=(Vector2Int a, Vector2Int b) => !(a == b);

		public static Vector2Int operator -(Vector2Int a, Vector2Int b) => new(a.x - b.x, a.y - b.y);

		public static implicit operator Vector2(Vector2Int v) => new(v.x, v.y);

		public override bool Equals(object other) => other is Vector2Int v && this == v;

		public override int GetHashCode() => x * 31 + y;

		public override string ToString() => $"({x}, {y})";
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator *(Vector2 a, Vector2 b) => new(a.x * b.x, a.y * b.y);

		public override string ToString() => $"({x}, {y})";
	}

	public static class Mathf
	{
		public static int Min(int a, int b) => a < b ? a : b;
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// The clone is listed among the parent's children, as the engine would draw it.
		/// </summary>
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			var clone = (T)original.Clone(parent);
			parent.Children.Add(clone);
			return clone;
		}

		internal virtual Object Clone(Transform parent) => (Object)MemberwiseClone();
	}

	public class GameObject
	{
		public bool activeSelf { get; private set; } = true;

		public void SetActive(bool value) => activeSelf = value;
	}

	public class Transform
	{
		internal readonly List<Object> Children = new();

		public Transform parent;

		/// <summary>
		/// Returns only listed children of type T, inactive ones too; Unity's parameterless call
		/// also searches the object itself and deeper levels, and skips inactive objects.
		/// </summary>
		public T[] GetComponentsInChildren<T>() => Children.OfType<T>().ToArray();
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;
	}

	public class Sprite : Object
	{
	}
}

namespace UnityEngine.UI
{
	public class Image : Object
	{
		public GameObject gameObject { get; } = new();
		public RectTransform rectTransform { get; private set; } = new();
		public Sprite sprite;

		/// <summary>
		/// The clone's GameObject starts active, unlike Unity, which copies the original's active
		/// state.
		/// </summary>
		internal override Object Clone(Transform parent) => new Image
		{
			name = name,
			sprite = sprite,
			rectTransform = new RectTransform
			{
				parent = parent,
				anchoredPosition = rectTransform.anchoredPosition,
				sizeDelta = rectTransform.sizeDelta,
			},
		};
	}
}
