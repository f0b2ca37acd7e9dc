/*
 * Holds a deck id with its transform and a target position for tweening.
 */
using UnityEngine;

public class DeckFrame
{
    public int DeckId { get; set; }
    public Transform Transform { get; set; }
    public Vector3 TweenTargetPosition { get; set; }
}
