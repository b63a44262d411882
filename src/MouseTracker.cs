/*
 * Steps the visible circuit layer with the scroll wheel or vertical axis, keeping level between 0
 * and dimensions.y - 1. After a change, every layer parent returns to the origin and those with
 * index above level move up 10 units. A 0.2 s cooldown stops held input from stepping every frame.
 */
using UnityEngine;

public class MouseTracker : MonoBehaviour {

	Circuit circuit;
	float downtime;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (downtime >= 0) {
			downtime -= Time.deltaTime;
			return;
		}
		
		circuit = GetComponent<Circuit> ();

		if (Input.GetAxis("Mouse ScrollWheel") < 0 || Input.GetAxis("Vertical") < 0) // up
		{
			circuit.level++;
			if (circuit.level >= circuit.dimensions.y) {
				circuit.level--;
			}
		}
		if (Input.GetAxis("Mouse ScrollWheel") > 0 || Input.GetAxis("Vertical") > 0) // down
		{
			circuit.level--;
			if (circuit.level < 0) {
				circuit.level++;
			}
		}

		if (Input.GetAxis ("Mouse ScrollWheel") != 0 || Input.GetAxis("Vertical") != 0) {
			downtime = 0.2f;

			for (int i = circuit.dimensions.y - 1; i >= 0; i--) {
				circuit.parents [i].transform.position = new Vector3 (0, 0, 0);
			}

			for (int i = circuit.dimensions.y - 1; i > circuit.level; i--) {
				circuit.parents [i].transform.position = new Vector3 (0, 10, 0);
			}
		}


	}
}
