/*
 * Builds and holds the 3D grid of Cell objects, with one parent object per layer y, plus border
 * walls and corner posts. create allocates the array, then creates and initialises cells with x in
 * the outer loop, y in the middle and z inside, so each cell's init finds its x-1, z-1 and y-1
 * neighbours through get. get returns null for any position outside dimensions, which cells treat
 * as no neighbour.
 */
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
    /// <summary>
    /// Indexed as [x, y, z] and filled by create.
    /// </summary>
    public Cell[,,] cells;
    public GameObject[] parents;
    public Vector3Int dimensions;
    public Vector3 spacings;
    public float shift_x, shift_z;

    private void Awake() {
    }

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
        // level starts at the top layer index, so 3 layers give 2.
        level = dimensions.y - 1;
        cells = new Cell[dimensions.x,dimensions.y,dimensions.z];
        parents = new GameObject[dimensions.y];
        GameObject corner;
        for (int i = 0; i < dimensions.y; i++) {
            parents[i] = Instantiate(parentPrefab);
        }
        for (int x = 0; x < dimensions.x; x++) {
            for (int y = 0; y < dimensions.y; y++) {
                for (int z = 0; z < dimensions.z; z++) {
                    cells[x, y, z] = Instantiate(CellPrefab).GetComponent<Cell>();
                    cells[x, y, z].init(this,new Vector3Int(x,y,z), dimensions, spacings);
                    // Each cell is placed under its layer's parent object.
                    cells[x, y, z].transform.parent = parents[y].transform;
                    // A wall is added on each border side: x = 0 at 0°, last x at 180°, z = 0 at
                    // 270° and last z at 90°, so a corner cell gets two walls.
                    if (x == 0) {
                        makeWall(cells[x, y, z], 0); //left wall
                    } 
                    if (x == dimensions.x - 1) {
                        makeWall(cells[x, y, z], 180); //right wall
                        corner = Instantiate(CornerPrefab, cells[x, y, z].transform);
                        corner.transform.localPosition = new Vector3(0.5f, 0f, -.5f);
                    }
                    if (z == 0) {
                        makeWall(cells[x, y, z], 270); //down wall
                    } 
                    if (z == dimensions.z - 1) {
                        makeWall(cells[x, y, z], 90); //up wall
                        corner = Instantiate(CornerPrefab, cells[x, y, z].transform);
                        corner.transform.localPosition = new Vector3(-.5f, 0f, .5f);
                    }
                    // Each cell places a corner at its (-x, -z) vertex. The last x column adds
                    // (+x, -z), the last z row adds (-x, +z) and the far cell adds (+x, +z), so
                    // every grid vertex of a layer gets exactly one corner.
                    corner = Instantiate(CornerPrefab, cells[x, y, z].transform);
                    corner.transform.localPosition = new Vector3(-.5f, 0f, -.5f);
                    if (z == dimensions.z - 1 && x == dimensions.x - 1) {
                        corner = Instantiate(CornerPrefab, cells[x, y, z].transform);
                        corner.transform.localPosition = new Vector3(.5f, 0f, .5f);
                    }
                }
            }
        }
    }

    void Start() {
    }

    /// <summary>
    /// Places the wall at the cell's centre as its child and turns it about y by degree.
    /// </summary>
    void makeWall(Cell cell, float degree) {
        GameObject wall = Instantiate(WallPrefab);
        wall.transform.position = cell.transform.position;
        wall.transform.parent = cell.transform;
        wall.transform.Rotate(Vector3.up,degree);
    }


    void Update()
    {
        
    }
}
