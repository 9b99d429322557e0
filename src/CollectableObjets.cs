using UnityEngine;

/// <summary>
/// Marks the parent of a level's pick-ups; GameManager counts its children.
/// </summary>
public class CollectableObjets : MonoBehaviour {
}
