// Plays the engine's part (a grid, a 10x10 template image, a blank sprite per icon) and the network's part
// (a full resync written to bytes and read back) for a snake given on the command line.
// Arguments: the food cell x,y or none, then the snake's cells x,y, head first.
namespace InventorySystem.Items.Keycards.Snake
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Mirror;
	using UnityEngine;
	using UnityEngine.UI;

	public static class Program
	{
		public static void Main(string[] args)
		{
			Vector2Int? food = args[0] == "none" ? null : Parse(args[0]);
			var cells = args.Skip(1).Select(Parse).ToList();

			var grid = new RectTransform();
			var template = new Image();
			template.rectTransform.parent = grid;
			template.rectTransform.sizeDelta = new Vector2(10, 10);

			var directions = new Dictionary<Vector2Int, string>
			{
				[Vector2Int.zero] = "none", [new(0, 1)] = "up", [new(0, -1)] = "down", [new(-1, 0)] = "left", [new(1, 0)] = "right",
			};
			var icons = new SnakeIconCollection
			{
				Entries = (from type in Enum.GetValues<SnakeSegmentType>()
					from a in directions
					from b in directions
					select new SnakeIconCollection.Entry
					{
						Type = type, DirA = a.Key, DirB = b.Key, Icon = new Sprite { name = $"{type} {a.Value}-{b.Value}" },
					}).ToArray(),
			};

			var last = cells.Count - 1;
			for (var i = 0; i <= last; i++)
			{
				var type = i == 0 ? SnakeSegmentType.HeadRegular : i == last ? SnakeSegmentType.Tail : SnakeSegmentType.MiddleRegular;
				var segment = new SnakeSegment(template, icons);
				segment.SetVisuals(type, cells[i], i > 0 ? cells[i - 1] : null, i < last ? cells[i + 1] : null);
				segment.SetActive(true);
			}

			foreach (var image in grid.GetComponentsInChildren<Image>())
				Console.WriteLine($"segment at {image.rectTransform.anchoredPosition}: {image.sprite.name}");

			var writer = new NetworkWriter();
			SnakeNetworkMessage.NewFullResync(false, cells, food).WriteSelf(writer);
			var bytes = writer.ToArray();
			Console.WriteLine($"bytes: {Convert.ToHexString(bytes)}");

			var message = new SnakeNetworkMessage(new NetworkReader(bytes));
			Console.WriteLine($"read back: flags {message.Flags}, food {message.NextFoodPosition?.ToString() ?? "none"}, "
				+ $"segments {string.Join(" ", message.Segments)}");
		}

		private static Vector2Int Parse(string cell)
		{
			var xy = cell.Split(',').Select(int.Parse).ToArray();
			return new(xy[0], xy[1]);
		}
	}
}
