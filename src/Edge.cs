using UnityEngine;

/// <summary>
/// A wall between two neighbouring cells; open means the path may pass.
/// </summary>
public class Edge : MonoBehaviour {

	// is this light being let thru?
	public bool open;
 
	public bool horizontal;

	// pointers to cells we are connected to
	public Cell upOrLeft;
	public Cell downOrRight;

	// Use this for initialization
	public void init (Cell downOrRight, Cell upOrLeft, bool horizontal) {

		// Placed half a unit from upOrLeft toward its neighbour: +x when horizontal, +z otherwise.
		transform.position = upOrLeft.transform.position + new Vector3(horizontal ? 0.5f:0f,0f, horizontal ? 0f: 0.5f);
		transform.parent = downOrRight.transform;

		if (horizontal) {
			transform.Rotate(Vector3.up,90);
		}

		this.upOrLeft = upOrLeft;
		this.downOrRight = downOrRight;
		this.horizontal = horizontal;

		// hookup cells edge pointers
		if (horizontal) upOrLeft.right = this;
		// Only upOrLeft gets a pointer back; downOrRight learns of this edge only by being its
		// parent.
		if (!horizontal) upOrLeft.down = this;
	}


	public void OnMouseDown()
	{
		// Clicks do nothing if either cell is blocked. An open edge hides its mesh.
		if (!upOrLeft.blocked && !downOrRight.blocked) {
			if (!open) {
				open = true;
				transform.GetComponent<MeshRenderer> ().enabled = false;

			} else {
				open = false;
				transform.GetComponent<MeshRenderer> ().enabled = true;
			}
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
