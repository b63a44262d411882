using UnityEngine;

/// <summary>
/// Holds three colour indices named c, b and e.
/// </summary>
public class Transistor : MonoBehaviour {

    public int c_col;
    public int b_col;
    public int e_col;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
