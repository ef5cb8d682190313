/*
 * Each frame, shows the on image and hides the off image while the sibling Toggle is on, and the
 * reverse.
 */
using UnityEngine;
using UnityEngine.UI;

public class ONOFF : MonoBehaviour
{
	public Image on;
	public Image off;
	private Toggle toggle;
	
	void Start()
	{
		toggle = GetComponent<Toggle>();
	}
	
	void Update()
	{
		if( toggle.isOn )
		{
			on.enabled = true;
			off.enabled = false;
		}
		else
		{
			on.enabled = false;
			off.enabled = true;
		}
	}
}
