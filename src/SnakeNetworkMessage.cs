/*
 * Serializes snake game state for Mirror as a compact byte stream: a flags byte, a move offset, an
 * optional food position, and a length-prefixed list of segment positions only when Delta is
 * absent. The static factories build each message kind, the reading constructor rebuilds one from
 * a NetworkReader, and WriteSelf emits fields in the order that constructor reads them.
 */
namespace InventorySystem.Items.Keycards.Snake
{
	using System;
	using System.Collections.Generic;
	using Mirror;
	using UnityEngine;

	public readonly struct SnakeNetworkMessage : NetworkMessage
	{
		/// <summary>
		/// Bits combine; Delta marks a message with no segment list, and every factory except
		/// NewFullResync sets it.
		/// </summary>
		[Flags]
		public enum SyncFlags : byte
		{
			Delta = 1,
			HasNewFood = 1 << 1,
			GameOver = 1 << 2,
			GameReset = 1 << 3,
		}

		public readonly SyncFlags Flags;

		public readonly Vector2Int? NextFoodPosition;
		public readonly Vector2Int MoveOffset;
		public readonly List<Vector2Int> Segments;

		private SnakeNetworkMessage(SyncFlags flags, Vector2Int? nextFood, Vector2Int moveOffset, List<Vector2Int> positions)
		{
			Flags = flags;
			NextFoodPosition = nextFood;
			MoveOffset = moveOffset;
			Segments = positions;
		}

		public SnakeNetworkMessage(NetworkReader reader)
		{
			NextFoodPosition = null;
			Segments = null;
			Flags = (SyncFlags)reader.ReadByte();
			MoveOffset = ReadVector2Compressed(reader);

			if (Flags.HasFlag(SyncFlags.HasNewFood))
				NextFoodPosition = ReadVector2CompressedNullable(reader);

			// Delta messages end after the offset and optional food, leaving Segments null.
			if (HasFlag(SyncFlags.Delta))
				return;

			// The count is a single byte, matching the 255 cap applied in WriteSelf.
			int length = reader.ReadByte();
			Segments = new List<Vector2Int>(length);
			for (int i = 0; i < length; i++)
				Segments.Add(ReadVector2Compressed(reader));
		}

		/// <summary>
		/// For example, NewSimple((1, 0)) writes three bytes: flags 1, then 1 and 0 for the offset.
		/// </summary>
		public void WriteSelf(NetworkWriter writer)
		{
			writer.WriteByte((byte)Flags);
			WriteVector2Compressed(writer, MoveOffset);

			if (HasFlag(SyncFlags.HasNewFood))
				WriteVector2Compressed(writer, NextFoodPosition);

			if (HasFlag(SyncFlags.Delta))
				return;

			// Lists longer than 255 are cut to their first 255 positions so the count fits one
			// byte.
			int length = Mathf.Min(Segments.Count, byte.MaxValue);
			writer.WriteByte((byte)length);

			for (int i = 0; i < length; i++)
				WriteVector2Compressed(writer, Segments[i]);
		}

		public static SnakeNetworkMessage NewSimple(Vector2Int moveOffset)
			=> new(SyncFlags.Delta, null, moveOffset, null);

		public static SnakeNetworkMessage NewEaten(Vector2Int moveOffset, Vector2Int? nextFood)
			=> new(SyncFlags.Delta | SyncFlags.HasNewFood, nextFood, moveOffset, null);

		public static SnakeNetworkMessage NewGameOver()
			=> new(SyncFlags.Delta | SyncFlags.GameOver, null, Vector2Int.zero, null);

		public static SnakeNetworkMessage NewReset(Vector2Int? nextFood)
			=> new(SyncFlags.Delta | SyncFlags.HasNewFood | SyncFlags.GameReset, nextFood, Vector2Int.zero, null);

		public static SnakeNetworkMessage NewFullResync(bool gameover, List<Vector2Int> positions, Vector2Int? nextFood)
		{
			var flags = SyncFlags.HasNewFood;
			if (gameover)
				flags |= SyncFlags.GameOver;

			return new(flags, nextFood, Vector2Int.zero, positions);
		}

		public bool HasFlag(SyncFlags flag) => (flag & Flags) != 0;

		/// <summary>
		/// A null vector takes one byte, sbyte.MaxValue as a marker; otherwise x and y each take
		/// one signed byte.
		/// </summary>
		private static void WriteVector2Compressed(NetworkWriter writer, Vector2Int? vector)
		{
			if (!vector.HasValue)
			{
				writer.WriteSByte(sbyte.MaxValue);
				return;
			}

			writer.WriteSByte((sbyte)vector.Value.x);
			writer.WriteSByte((sbyte)vector.Value.y);
		}

		private static Vector2Int? ReadVector2CompressedNullable(NetworkReader reader)
		{
			sbyte x = reader.ReadSByte();
			if (x == sbyte.MaxValue)
				return null;

			sbyte y = reader.ReadSByte();
			return new Vector2Int(x, y);
		}

		/// <summary>
		/// Reads the same layout but turns the null marker into Vector2Int.zero.
		/// </summary>
		private static Vector2Int ReadVector2Compressed(NetworkReader reader)
			=> ReadVector2CompressedNullable(reader) ?? Vector2Int.zero;
	}
}
