using UnityEngine;

/// <summary>
/// A pickup (carried by a FlyItem until it is hit).
/// </summary>
public class Item : MonoBehaviour
{
}
