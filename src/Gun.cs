using UnityEngine;

/// <summary>
/// Marks a car's gun (found under the car's gun point and shown or removed with the car).
/// </summary>
public class Gun : MonoBehaviour
{
}
