using System.Collections.Generic;
using UnityEngine;

public class Circuit : MonoBehaviour {

    public GameObject CellPrefab;
    public GameObject EdgePrefab;
    public GameObject WallPrefab;
    public GameObject CornerPrefab;
    public GameObject parentPrefab;
    public GameObject BlockPrefab;
    public GameObject EntryPrefab;
    public GameObject ExitPrefab;
    public Material noGLow;
    public List<Material> straights;
    public List<Material> curves;
    public List<Material> stops;
    public GameObject cubePrefab;
    public int level;
    public GameObject TransistorPrefab;
    public Cell[,,] cells;
    public GameObject[] parents;
    public Vector3Int dimensions;
    public Vector3 spacings;
    public float shift_x, shift_z;

    private void Awake() {
    }

    /// <summary>
    /// Returns null outside the grid. While create is running it also returns null for cells not
    /// yet made.
    /// </summary>
    public Cell get(Vector3Int pos) {
        if (pos.x < 0 || pos.y < 0 || pos.z < 0) {
            return null;
        }
        if (pos.x >= dimensions.x || pos.y >= dimensions.y || pos.z >= dimensions.z) {
            return null;
        }
        return cells[pos.x, pos.y, pos.z];
    }

    public void create() {
        // Index of the top layer.
        level = (int)dimensions.y - 1;
        cells = new Cell[dimensions.x,dimensions.y,dimensions.z];
        // One parent object per layer. Each layer's cells are grouped under it.
        parents = new GameObject[dimensions.y];
        GameObject wall;
        for (int i = 0; i < dimensions.y; i++) {
            parents[i] = Instantiate(parentPrefab);
        }
        for (int i = 0; i < dimensions.x; i++) {
            for (int y = 0; y < dimensions.y; y++) {
                for (int l = 0; l < dimensions.z; l++) {
                    cells[i, y, l] = Instantiate(CellPrefab).GetComponent<Cell>();
                    cells[i, y, l].init(this,new Vector3Int(i,y,l), dimensions, spacings);
                    cells[i, y, l].transform.parent = parents[y].transform;
                    if (i == 0) {
                        makeWall(cells[i, y, l], 0); //left wall
                    } 
                    if (i == dimensions.x - 1) {
                        makeWall(cells[i, y, l], 180); //right wall
                        wall = Instantiate(CornerPrefab, cells[i, y, l].transform);
                        wall.transform.localPosition = new Vector3(0.5f, 0f, -.5f);
                    }
                    if (l == 0) {
                        makeWall(cells[i, y, l], 270); //down wall
                    } 
                    if (l == dimensions.z - 1) {
                        makeWall(cells[i, y, l], 90); //up wall
                        wall = Instantiate(CornerPrefab, cells[i, y, l].transform);
                        wall.transform.localPosition = new Vector3(-.5f, 0f, .5f);
                    }
                    // Every cell gets its own lower-left corner post. The last row and column add
                    // the remaining ones. A 3×3 layer gets 9 + 3 + 3 + 1 = 16 posts.
                    wall = Instantiate(CornerPrefab, cells[i, y, l].transform);
                    wall.transform.localPosition = new Vector3(-.5f, 0f, -.5f);
                    if (l == dimensions.z - 1 && i == dimensions.x - 1) {
                        wall = Instantiate(CornerPrefab, cells[i, y, l].transform);
                        wall.transform.localPosition = new Vector3(.5f, 0f, .5f);
                    }
                }
            }
        }
    }

    void Start() {
    }

    void makeWall(Cell cell, float degree) {
        GameObject wall = Instantiate(WallPrefab);
        wall.transform.position = cell.transform.position;
        wall.transform.parent = cell.transform;
        wall.transform.Rotate(new Vector3(0,1,0),degree);
    }


    void Update()
    {
        
    }
}
