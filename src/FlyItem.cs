using UnityEngine;

/// <summary>
/// A flying target that carries an Item; when hit it lets the item drop.
/// </summary>
public class FlyItem : MonoBehaviour
{
	public Item item;
	public float bulletHitRange = 1;
	public bool ishit;

	public void OnHit()
	{
		ishit = true;
		if (item != null)
		{
			item.transform.SetParent(transform.parent, true);
			item.gameObject.SetActive(true);
		}
	}
}
