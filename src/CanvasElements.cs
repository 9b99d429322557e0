using UnityEngine;

/// <summary>
/// Marks the level's HUD canvas, where PlayerHandler places the near-miss labels.
/// </summary>
public class CanvasElements : MonoBehaviour {
}
