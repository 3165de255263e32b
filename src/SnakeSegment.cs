/*
 * Keeps one snake segment's cloned Image in step with its grid cell and shape: SetVisuals stores
 * the type, moves the image and picks a sprite from the icon collection by neighbour directions.
 */
namespace InventorySystem.Items.Keycards.Snake
{
	using UnityEngine;
	using UnityEngine.UI;

	public class SnakeSegment
	{
		private readonly Image _img;
		private readonly SnakeIconCollection _icons;

		private Vector2Int _position;

		public SnakeSegmentType Type { get; private set; }

		public Vector2Int Position
		{
			get => _position;
			private set
			{
				if (_position == value)
					return;

				var rt = _img.rectTransform;
				_position = value;
				// Grid cells map to pixels component-wise, so cell (3, 2) with a 10x10 size lands
				// at (30, 20).
				rt.anchoredPosition = value * rt.sizeDelta;
			}
		}

		public void SetActive(bool val) => _img.gameObject.SetActive(val);

		public void SetVisuals(SnakeSegmentType type, Vector2Int position, Vector2Int? prevPos, Vector2Int? nextPos)
		{
			Type = type;
			Position = position;

			// A missing neighbour yields a zero direction.
			var prevDir = (prevPos ?? position) - position;
			var nextDir = (nextPos ?? position) - position;

			_img.sprite = _icons.GetIcon(type, prevDir, nextDir);
		}

		public SnakeSegment(Image template, SnakeIconCollection icons)
		{
			_img = Object.Instantiate(template, template.rectTransform.parent);
			_icons = icons;
		}
	}
}
