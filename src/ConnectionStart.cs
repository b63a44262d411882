/*
 * Colors a path's start marker with the Circuit's straight material for its color index, logging
 * materials before and after; start is where ConnectionManager begins tracing.
 */
using UnityEngine;

public class ConnectionStart : MonoBehaviour {

	public int color;
	public Cell start;


	// Use this for initialization
	void Awake () {
		Debug.Log (GetComponent<MeshRenderer> ().materials [0]);
		Debug.Log (GameObject.FindGameObjectWithTag ("Circuit").GetComponent<Circuit> ().straights [color]);
		GetComponent<MeshRenderer> ().material = GameObject.FindGameObjectWithTag ("Circuit").GetComponent<Circuit> ().straights [color];
		Debug.Log (GetComponent<MeshRenderer> ().materials [0]);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
