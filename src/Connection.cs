/*
 * Draws one grid piece of a light path: orient picks a straight, curve or stop material from the
 * Circuit's per-color arrays and turns the piece about the vertical axis to match an Orientation.
 * It also sets the glow slot of the child mesh. Y orientations and YStop light that slot in the
 * path's color. All other orientations reset it to no glow, along with the marker of a closed
 * lower link.
 */
using UnityEngine;


public enum Orientation {LeftRight,UpDown,LeftUp,UpRight,RightDown,DownLeft,
						LeftY,UpY,RightY,DownY,
						LeftStop,UpStop,RightStop,DownStop,YStop};

public class Connection : MonoBehaviour {

	public bool active;
	/// <summary>
	/// Its int color indexes the Circuit material arrays, so it must be set before orient runs;
	/// ConnectionManager resets it to null on every frame.
	/// </summary>
	public ConnectionStart color;

	public void orient(Circuit circuit, Orientation ori)
	{

		// Re-shown because ConnectionManager hides every Cube each frame; YStop below hides it
		// again.
		GetComponent<MeshRenderer> ().enabled = true;

		bool forceGreen = false;

		// Each branch resets rotation to identity first, so Rotate gives an absolute angle instead
		// of adding to the angle left by an earlier call.
		if (ori == Orientation.LeftRight) {
			GetComponent<MeshRenderer> ().material = circuit.straights [color.color];
			transform.rotation = Quaternion.identity;
		} 

		if (ori == Orientation.UpDown) {
			GetComponent<MeshRenderer> ().material = circuit.straights [color.color];
			transform.rotation = Quaternion.identity;
			transform.Rotate (Vector3.up, 90);
		}

		// Curve angles about Y are RightDown 0, UpRight 90, LeftUp 180 and DownLeft 270, each a
		// quarter turn of the same curve mesh.
		if (ori == Orientation.LeftUp) {
			GetComponent<MeshRenderer> ().material = circuit.curves [color.color];
			transform.rotation = Quaternion.identity;
			transform.Rotate (Vector3.up, 180);
		}

		if (ori == Orientation.DownLeft) {
			GetComponent<MeshRenderer> ().material = circuit.curves [color.color];
			transform.rotation = Quaternion.identity;
			transform.Rotate (Vector3.up, 270);
		} 

		if (ori == Orientation.UpRight) {
			GetComponent<MeshRenderer> ().material = circuit.curves [color.color];
			transform.rotation = Quaternion.identity;
			transform.Rotate (Vector3.up, 90);
		} 

		if (ori == Orientation.RightDown) {
			GetComponent<MeshRenderer> ().material = circuit.curves [color.color];
			transform.rotation = Quaternion.identity;
		}

		if (ori == Orientation.LeftStop) {
			GetComponent<MeshRenderer> ().material = circuit.stops [color.color];
			transform.rotation = Quaternion.identity;
			transform.Rotate (Vector3.up, 180);
		}

		if (ori == Orientation.DownStop) {
			GetComponent<MeshRenderer> ().material = circuit.stops [color.color];
			transform.rotation = Quaternion.identity;
			transform.Rotate (Vector3.up, 270);
		} 

		if (ori == Orientation.RightStop) {
			GetComponent<MeshRenderer> ().material = circuit.stops [color.color];
			transform.rotation = Quaternion.identity;
		} 

		if (ori == Orientation.UpStop) {
			GetComponent<MeshRenderer> ().material = circuit.stops [color.color];
			transform.rotation = Quaternion.identity;
			transform.Rotate (Vector3.up, 90);
		} 

		if (ori == Orientation.YStop) {
			GetComponent<MeshRenderer> ().enabled = false;
			forceGreen = true;
		} 

		// Y values draw the stop mesh at the same angle as the matching Stop value, e.g. LeftY at
		// 180 like LeftStop, but also force the glow.
		if (ori == Orientation.LeftY) {
			forceGreen = true;
			GetComponent<MeshRenderer> ().material = circuit.stops [color.color];
			transform.rotation = Quaternion.identity;
			transform.Rotate (Vector3.up, 180);
		} 

		if (ori == Orientation.DownY) {
			forceGreen = true;
			GetComponent<MeshRenderer> ().material = circuit.stops [color.color];
			transform.rotation = Quaternion.identity;
			transform.Rotate (Vector3.up, 270);
		} 

		if (ori == Orientation.RightY) {
			forceGreen = true;
			transform.rotation = Quaternion.identity;
			GetComponent<MeshRenderer> ().material = circuit.stops [color.color];
		} 

		if (ori == Orientation.UpY) {
			forceGreen = true;
			GetComponent<MeshRenderer> ().material = circuit.stops [color.color];
			transform.rotation = Quaternion.identity;
			transform.Rotate (Vector3.up, 90);
		} 

		// Slot 1 of the child's material list is the glow, so that mesh needs at least two
		// materials; the array is read, edited and assigned back so the renderer picks up the
		// change.
		if (transform.GetChild (0).GetComponent<MeshRenderer> ().enabled) {
			if (forceGreen) {
				Material[] mats = transform.GetChild (0).GetComponent<MeshRenderer> ().sharedMaterials;
				mats [1] = circuit.straights[color.color];
				transform.GetChild (0).GetComponent<MeshRenderer> ().sharedMaterials = mats;
			} else {
				Material[] mats = transform.GetChild (0).GetComponent<MeshRenderer> ().sharedMaterials;
				mats [1] = circuit.noGLow;
				transform.GetChild (0).GetComponent<MeshRenderer> ().sharedMaterials = mats;
				// The parent must carry a Cell; an open lower link keeps its marker glow
				// untouched.
				if (transform.parent.GetComponent<Cell> ().low) {
					if (!transform.parent.GetComponent<Cell> ().low.open) {
						mats = transform.parent.GetComponent<Cell> ().low.marker.transform.GetChild (0).GetComponent<MeshRenderer> ().sharedMaterials;
						mats [1] = circuit.noGLow;
						transform.parent.GetComponent<Cell> ().low.marker.transform.GetChild (0).GetComponent<MeshRenderer> ().sharedMaterials = mats;
					}
				}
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
