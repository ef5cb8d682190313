/*
 * Draws an outline behind a mesh by cloning it as four children. The copies are offset by
 * outLineWith to the right, left, up and down, and drawn one sorting order lower with the
 * material's _Take flag set and _TakeColor applied. Init runs 0.1 seconds after Start. From then
 * on, LateUpdate copies the object's shared mesh into each copy every frame so the outline follows
 * mesh changes.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class OutLineMake : MonoBehaviour
{
	public float outLineWith = 0.1f;

	public GameObject[] list;

	public Color outLineColor;

	/// <summary>
	/// Filled by Init; until then the entries are null, which LateUpdate checks before using them.
	/// </summary>
	public MeshFilter[] outlineMeshFilters = new MeshFilter[4];

	private MeshFilter meshFilter;

	private void Start()
	{
		// meshFilter is fetched right after Init is scheduled and before it runs.
		base.Invoke("Init", 0.1f);
		this.meshFilter = base.GetComponent<MeshFilter>();
	}

	private void Init()
	{
		this.list = new GameObject[4];
		for (int i = 0; i < this.list.Length; i++)
		{
			this.list[i] = new GameObject();
			this.list[i].transform.parent = base.transform;
			this.list[i].transform.localPosition = Vector3.zero;
			this.list[i].transform.localEulerAngles = Vector3.zero;
			this.list[i].transform.localScale = Vector3.one;
			this.list[i].AddComponent<MeshFilter>().mesh = base.gameObject.GetComponent<MeshFilter>().mesh;
			this.list[i].AddComponent<MeshRenderer>().material = base.gameObject.GetComponent<Renderer>().sharedMaterial;
			this.outlineMeshFilters[i] = this.list[i].GetComponent<MeshFilter>();
		}
		for (int j = 0; j < this.list.Length; j++)
		{
			this.list[j].GetComponent<Renderer>().sortingLayerID = base.gameObject.GetComponent<Renderer>().sortingLayerID;
			// One order lower so the copies draw behind the original and only their offset edges
			// show.
			this.list[j].GetComponent<Renderer>().sortingOrder = base.gameObject.GetComponent<Renderer>().sortingOrder - 1;
			// Reading Renderer.material gives each copy its own material instance, so the outline
			// parameters do not change the original's shared material.
			this.list[j].GetComponent<Renderer>().material.SetFloat("_Take", 1f);
			this.list[j].GetComponent<Renderer>().material.SetColor("_TakeColor", this.outLineColor);
			// Replaces the mesh assigned in the first loop with the original's shared mesh.
			this.list[j].GetComponent<MeshFilter>().sharedMesh = base.gameObject.GetComponent<MeshFilter>().sharedMesh;
		}
		// Offsets are in local space, so they scale with the object; the default 0.1 moves the
		// first copy 0.1 units right.
		this.list[0].transform.localPosition = new Vector3(this.outLineWith, 0f, 0f);
		this.list[1].transform.localPosition = new Vector3(0f - this.outLineWith, 0f, 0f);
		this.list[2].transform.localPosition = new Vector3(0f, this.outLineWith, 0f);
		this.list[3].transform.localPosition = new Vector3(0f, 0f - this.outLineWith, 0f);
	}

	private void LateUpdate()
	{
		for (int i = 0; i < this.outlineMeshFilters.Length; i++)
		{
			if (this.outlineMeshFilters[i] != null)
			{
				this.outlineMeshFilters[i].sharedMesh = this.meshFilter.sharedMesh;
			}
		}
	}
}
