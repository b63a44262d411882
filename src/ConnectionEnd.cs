using UnityEngine;

/// <summary>
/// color indexes Circuit.straights and must match the ConnectionStart whose path should reach this
/// end.
/// </summary>
public class ConnectionEnd : MonoBehaviour {

	public int color;
	public Cell end;
	public bool satisfied;

	// Use this for initialization
	void Awake () {
		//want to instatiate a copy of this material so all circuits dont turn green.
		Material[] mats = GetComponent<MeshRenderer> ().materials;
		// Slot 4 gets the path colour, so the renderer needs at least five materials. Reading
		// .materials gives per-object copies.
		mats[4] = GameObject.FindGameObjectWithTag ("Circuit").GetComponent<Circuit>().straights[color];
		GetComponent<MeshRenderer> ().materials = mats;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
