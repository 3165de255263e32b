/*
 * Checks the snake message's bytes and read-back and the segment's screen placement. Messages go
 * through Write and RoundTrip, so each assertion sees only what the bytes carry; segments are
 * checked on the images cloned into a stubbed grid.
 */
namespace InventorySystem.Items.Keycards.Snake
{
	using System.Linq;
	using Mirror;
	using UnityEngine;
	using UnityEngine.UI;
	using Xunit;
	using Flags = SnakeNetworkMessage.SyncFlags;

	public class SnakeTests
	{
		private static byte[] Write(SnakeNetworkMessage message)
		{
			var writer = new NetworkWriter();
			message.WriteSelf(writer);
			return writer.ToArray();
		}

		private static SnakeNetworkMessage RoundTrip(SnakeNetworkMessage message) => new(new NetworkReader(Write(message)));

		[Fact]
		public void FullResyncHasItsWireBytesAndReadsBack()
		{
			var bytes = Write(SnakeNetworkMessage.NewFullResync(true, new() { new(2, 3), new(-1, 4) }, new Vector2Int(5, 5)));
			// The expected bytes hold the cell (-1, 4) as 255, 4, one byte per coordinate in two's
			// complement.
			Assert.Equal(new byte[] { 6, 0, 0, 5, 5, 2, 2, 3, 255, 4 }, bytes);

			var read = new SnakeNetworkMessage(new NetworkReader(bytes));
			Assert.Equal(Flags.HasNewFood | Flags.GameOver, read.Flags);
			Assert.Equal(new Vector2Int(5, 5), read.NextFoodPosition);
			Assert.Equal(new[] { new Vector2Int(2, 3), new(-1, 4) }, read.Segments);
		}

		[Fact]
		public void DeltasReadBackWithoutSegments()
		{
			var move = RoundTrip(SnakeNetworkMessage.NewSimple(new(1, 0)));
			var eaten = RoundTrip(SnakeNetworkMessage.NewEaten(new(0, -1), new Vector2Int(4, 2)));
			var reset = RoundTrip(SnakeNetworkMessage.NewReset(null));

			Assert.Equal(new Vector2Int(1, 0), move.MoveOffset);
			Assert.Equal(new Vector2Int(4, 2), eaten.NextFoodPosition);
			Assert.True(reset.HasFlag(Flags.GameReset));
			Assert.Null(reset.NextFoodPosition);
			Assert.All(new[] { move, eaten, reset }, m => Assert.Null(m.Segments));
		}

		[Fact]
		public void FullResyncKeepsAtMost255Segments()
		{
			// x = i % 100 keeps every coordinate within 0..99, so only the 300-cell length tests
			// the cap: the first 255 cells come back.
			var cells = Enumerable.Range(0, 300).Select(i => new Vector2Int(i % 100, 1)).ToList();
			var read = RoundTrip(SnakeNetworkMessage.NewFullResync(false, cells, null));
			Assert.Equal(cells.Take(255), read.Segments);
		}

		[Fact]
		public void SegmentIsPlacedWithItsIconAndHides()
		{
			var grid = new RectTransform();
			var template = new Image();
			template.rectTransform.parent = grid;
			template.rectTransform.sizeDelta = new Vector2(10, 10);
			var icon = new Sprite();
			var icons = new SnakeIconCollection
			{
				Entries = new[] { new SnakeIconCollection.Entry { Type = SnakeSegmentType.MiddleRegular, DirA = new(0, 1), DirB = new(-1, 0), Icon = icon } },
			};

			// The entry's directions equal the neighbours minus (3, 2): (2, 2) gives (-1, 0) and
			// (3, 3) gives (0, 1), matched in either order.
			new SnakeSegment(template, icons).SetVisuals(SnakeSegmentType.MiddleRegular, new(3, 2), new Vector2Int(2, 2), new Vector2Int(3, 3));
			var tail = new SnakeSegment(template, icons);
			tail.SetVisuals(SnakeSegmentType.Tail, new(3, 3), new Vector2Int(3, 2), null);
			tail.SetActive(false);

			// Only Instantiate lists children, so the template, merely parented to the grid, is
			// not counted.
			var images = grid.GetComponentsInChildren<Image>();
			Assert.Equal(2, images.Length);
			// Cell (3, 2) scaled by the 10x10 template size gives (30, 20).
			Assert.Equal(new Vector2(30, 20), images[0].rectTransform.anchoredPosition);
			Assert.Same(icon, images[0].sprite);
			Assert.True(images[0].gameObject.activeSelf);
			Assert.Equal(new Vector2(30, 30), images[1].rectTransform.anchoredPosition);
			// No Tail entry exists, so the lookup's default entry yields a null sprite.
			Assert.Null(images[1].sprite);
			Assert.False(images[1].gameObject.activeSelf);
		}
	}
}
