/*
 * Declares an enum listing six segment kinds for the snake.
 */
using UnityEngine;
using UnityEngine.UI;

namespace InventorySystem.Items.Keycards.Snake
{
    public enum SnakeSegmentType
    {
        /// <summary>
        /// Being value zero, this is the default for unassigned fields.
        /// </summary>
        Unspecified,
        HeadRegular,
        HeadOpen,
        MiddleRegular,
        MiddleEaten,
        Tail
    }
}
