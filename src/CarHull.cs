/*
 * A part of a car that holds its BloodShowOut blood effect.
 */
using UnityEngine;

public class CarHull : MonoBehaviour
{
	public BloodShowOut blood;
}
