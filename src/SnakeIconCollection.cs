namespace InventorySystem.Items.Keycards.Snake
{
	using System;
	using System.Linq;
	using UnityEngine;

	[Serializable]
	public class SnakeIconCollection
	{
		[Serializable]
		public struct Entry
		{
			public SnakeSegmentType Type;
			public Vector2Int DirA;
			public Vector2Int DirB;
			public Sprite Icon;
		}

		public Entry[] Entries;

		/// <summary>
		/// The directions match in either order; null where no entry matches.
		/// </summary>
		public Sprite GetIcon(SnakeSegmentType type, Vector2Int prevDir, Vector2Int nextDir)
			=> Entries.FirstOrDefault(e => e.Type == type
				&& (e.DirA == prevDir && e.DirB == nextDir || e.DirA == nextDir && e.DirB == prevDir)).Icon;
	}
}
