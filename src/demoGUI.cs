/*
 * Draws a button for each explosion prefab, with the first half down the left edge and the rest
 * down the right, and instantiates the clicked prefab at (0, 2, 0).
 */
using UnityEngine;
public class demoGUI : MonoBehaviour
{
	public GameObject[] explosions;
	
	void OnGUI()
	{
		for( int i=0; i<explosions.Length/2; i++ )
		{
			GUI.color = new Color(1f, 0.75f, 0.5f);
			if( GUI.Button(new Rect(10, 10 +i*30, 100, 20), explosions[i].name) )
			{
				Instantiate( explosions[i], new Vector3(0, 2f, 0), Quaternion.identity );
			}
		}
		
		int count = 0;
		// With an odd count such as 5, the left column gets 5/2 = 2 buttons and the right gets 3.
		for( int i=explosions.Length/2; i<explosions.Length; i++ )
		{
			GUI.color = new Color(1f, 0.75f, 0.5f);
			if( GUI.Button(new Rect(Screen.width - 120, 10 +count*30, 100, 20), explosions[i].name) )
			{
				Instantiate( explosions[i], new Vector3(0, 2f, 0), Quaternion.identity );
			}
			count++;
		}
		
		
	}
}
