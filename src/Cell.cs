/*
 * Represents one cell of a layered 3D grid through which coloured routes are traced from entry
 * cells to exit cells. init links the cell to its already-built neighbours through Edge objects
 * and to the cell below, and Start creates the marker whose active flag and colour record which
 * route occupies the cell. next is the per-cell step of a trace: it claims the cell for a route,
 * looks for the one free neighbour to continue to and the same-colour predecessor, and orients the
 * marker from a bitmask of those directions plus hardCode, which the entry and exit toggles set to
 * the wall side they face. A transistor cell turns hidden exits on its up and left neighbours into
 * a hidden entry on its down neighbour once both exits are satisfied, which Update checks each
 * frame.
 */
using UnityEngine;

public class Cell : MonoBehaviour
{
    public Circuit circuit;
    /// <summary>
    /// Created in Start; next, OnMouseDown and Update all dereference it, so they need Start to
    /// have run first.
    /// </summary>
    public Connection marker = null;
    /// <summary>
    /// The vertical link between two stacked cells is stored in the upper cell's open: next reads
    /// this.open for the link to low and high.open for the link to high.
    /// </summary>
    public bool open = false;
    public Cell high, low;
    public Edge up, down, left, right;
    public ConnectionStart myStart = null;
    public ConnectionEnd myEnd = null;
    public bool blocked = false;
    public bool transistored = false;
    public GameObject block = null;
    public Transistor transistor = null;
    /// <summary>
    /// Set by next: pred is the open neighbour already carrying this route's colour, and nextb
    /// mirrors the out parameter.
    /// </summary>
    public Cell pred, nextb;
    /// <summary>
    /// Direction bit of the wall side an entry or exit faces (1 left, 2 up, 4 right, 8 down), or 0
    /// after one is removed; next adds it into the orientation code.
    /// </summary>
    public int hardCode = 0;
    /// <summary>
    /// Last orientation code computed by next.
    /// </summary>
    public int codeb;
    public Vector3Int circuitPos;

    /// <summary>
    /// Returns true only when a distinct free neighbour was found and this cell is not the end of
    /// the route. On return, next is that neighbour; it is null when two free neighbours compete,
    /// when an open neighbour carries another colour, or when two open neighbours carry this colour
    /// (the early false return); it is this cell when nothing is free.
    /// </summary>
    public bool next(ConnectionStart myStart, out Cell next) {
        bool done = false;
        bool impossible = false;
        pred = null;
        // The cell is claimed before its neighbours are examined, so a neighbour traced afterwards
        // sees this cell as its same-colour predecessor.
        marker.active = true;
        marker.color = myStart;
        marker.GetComponent<MeshRenderer>().enabled = true;
        // An exit of a different colour makes the cell a dead end and later drops hardCode from
        // the code; a matching exit is marked satisfied and done stops the route here.
        if (myEnd) {
            if (myEnd.color != myStart.color) {
                impossible = true;
            } else {
                myEnd.satisfied = true;
                next = this;
                nextb = next;
                done = true;
            }
        }
        // next defaults to this cell, overwriting the assignment above; if it survives the checks
        // below, no free neighbour exists.
        next = this;
        nextb = next;
        // All six neighbour checks below follow one rule: a free open neighbour becomes next
        // unless one was already chosen, in which case next becomes null as a fork. A same-colour
        // neighbour becomes pred, and a second one aborts. A neighbour of another colour sets next
        // to null, and through nextChosen it also keeps any later free neighbour from replacing
        // it.
        bool nextChosen = false;
        if (up && up.open) {
            if (!up.upOrLeft.marker.active) {
                if (nextChosen) {
                    next = null;
                    nextb = next;
                } else {
                    next = up.upOrLeft;
                    nextb = next;
                    nextChosen = true;
                }
            } else if (up.upOrLeft.marker.color == marker.color) {
                if (pred) {
                    next = null;
                    nextb = next;
                    return false;
                }
                pred = up.upOrLeft;
            } else {
                next = null;
                nextb = next;
                nextChosen = true;
            }
        }
        if (down && down.open) {
            if (!down.downOrRight.marker.active) {
                if (nextChosen) {
                    next = null;
                    nextb = next;
                } else {
                    next = down.downOrRight;
                    nextb = next;
                    nextChosen = true;
                }
            } else if (down.downOrRight.marker.color == marker.color) {
                if (pred) {
                    next = null;
                    nextb = next;
                    return false;
                }
                pred = down.downOrRight;
            } else {
                next = null;
                nextb = next;
                nextChosen = true;
            }
        }
        if (left && left.open) {
            if (!left.upOrLeft.marker.active) {
                if (nextChosen) {
                    next = null;
                    nextb = next;
                } else {
                    next = left.upOrLeft;
                    nextb = next;
                    nextChosen = true;
                }
            } else if (left.upOrLeft.marker.color == marker.color) {
                if (pred) {
                    next = null;
                    nextb = next;
                    return false;
                }
                pred = left.upOrLeft;
            } else {
                next = null;
                nextb = next;
                nextChosen = true;
            }
        }
        if (right && right.open) {
            if (!right.downOrRight.marker.active) {
                if (nextChosen) {
                    next = null;
                    nextb = next;
                } else {
                    next = right.downOrRight;
                    nextb = next;
                    nextChosen = true;
                }
            } else if (right.downOrRight.marker.color == marker.color) {
                if (pred) {
                    next = null;
                    nextb = next;
                    return false;
                }
                pred = right.downOrRight;
            } else {
                next = null;
                nextb = next;
                nextChosen = true;
            }
        }
        // The link down depends on this cell's open, and the link up depends on the upper cell's
        // open.
        if (low && open) {
            if (!low.marker.active) {
                if (nextChosen) {
                    next = null;
                    nextb = next;
                } else {
                    next = low;
                    nextb = next;
                    nextChosen = true;
                }
            } else if (low.marker.color == marker.color) {
                if (pred) {
                    next = null;
                    nextb = next;
                    return false;
                }
                pred = low;
            } else {
                next = null;
                nextb = next;
                nextChosen = true;
            }
        }
        if (high && high.open) {
            if (!high.marker.active) {
                if (nextChosen) {
                    next = null;
                    nextb = next;
                } else {
                    next = high;
                    nextb = next;
                    nextChosen = true;
                }
            } else if (high.marker.color == marker.color) {
                if (pred) {
                    next = null;
                    nextb = next;
                    return false;
                }
                pred = high;
            } else {
                next = null;
                nextb = next;
                nextChosen = true;
            }
        }
        // Bits: left 1, up 2, right 4, down 8, low 16, high 32. For example, an entry on the left
        // wall gives hardCode 1; with no pred and the right neighbour as next, the code is 1 + 4 =
        // 5, which is drawn as LeftRight.
        int code = !impossible ? hardCode : 0;
        if (pred) {
            if (left && pred == left.upOrLeft) {
                code += 1;
            }
            if (up && pred == up.upOrLeft) {
                code += 2;
            }
            if (right && pred == right.downOrRight) {
                code += 4;
            }
            if (down && pred == down.downOrRight) {
                code += 8;
            }
            if (low && pred == low) {
                code += 16;
            }
            if (high && pred == high) {
                code += 32;
            }
        }
        if (next && next != this && !done) {
            if (left && next == left.upOrLeft) {
                code += 1;
            }
            if (up && next == up.upOrLeft) {
                code += 2;
            }
            if (right && next == right.downOrRight) {
                code += 4;
            }
            if (down && next == down.downOrRight) {
                code += 8;
            }
            if (low && next == low) {
                code += 16;
            }
            if (high && next == high) {
                code += 32;
            }
        } else {
            // A null next, next left as this cell, or an exit of this route's colour reached means
            // no way forward, so the trace reports no continuation.
            nextChosen = false;
        }
        // Codes missing from this table, such as 0 or any code with three bits set, leave the
        // marker's previous orientation. A pred below with next above gives 16 + 32 = 48, which is
        // drawn as YStop.
        if (code == 1) { //left
            marker.orient(circuit,Orientation.LeftStop);
        }
        if (code == 2) { //up
            marker.orient(circuit,Orientation.UpStop);
        }
        if (code == 4) { //right
            marker.orient(circuit,Orientation.RightStop);
        }
        if (code == 8) { //down
            marker.orient(circuit,Orientation.DownStop);
        }
        if (code == 16 || code == 32) { //below or above
            marker.orient(circuit, Orientation.YStop);
        }
        if (code == 5) { //left+right
            marker.orient(circuit,Orientation.LeftRight);
        }
        if (code == 10) { //up+down
            marker.orient(circuit,Orientation.UpDown);
        }
        if (code == 3) { //left+up
            marker.orient(circuit,Orientation.LeftUp);
        }
        if (code == 6) { //up+right
            marker.orient(circuit,Orientation.UpRight);
        }
        if (code == 12) { //right+down
            marker.orient(circuit,Orientation.RightDown);
        }
        if (code == 9) { //down+left
            marker.orient(circuit,Orientation.DownLeft);
        }
        if (code == 17 || code == 33) { //left+below/above
            marker.orient(circuit,Orientation.LeftY);
        }
        if (code == 18 || code == 34) { //up+below/above
            marker.orient(circuit,Orientation.UpY);
        }
        if (code == 20 || code == 36) { //right+below/above
            marker.orient(circuit,Orientation.RightY);
        }
        if (code == 24 || code == 40) { //down+below/above
            marker.orient(circuit,Orientation.DownY);
        }
        if (code == 48) { //below and above
            marker.orient(circuit,Orientation.YStop);
        }
        codeb = code;
        return nextChosen;
    }

    /// <summary>
    /// Removes the entry if there is one. Otherwise it places the entry facing a side that has no
    /// neighbour edge, and when several sides are missing, the last of left, up, down, right wins.
    /// For example, a cell without left and up edges gets hardCode 2 and a 90° turn. A cell with
    /// all four edges keeps the prefab's rotation and its previous hardCode.
    /// </summary>
    public void toggleEntry() {
        if (myStart) {
            DestroyImmediate(myStart.gameObject);
            hardCode = 0;
        } else {
            myStart = Instantiate(circuit.EntryPrefab, transform).GetComponent<ConnectionStart>();
            myStart.start = this;
            if (!left) {
                myStart.transform.rotation = Quaternion.identity;
                myStart.transform.Rotate(Vector3.up, 180);
                hardCode = 1;
            }
            if (!up) {
                myStart.transform.rotation = Quaternion.identity;
                myStart.transform.Rotate(Vector3.up, 90);
                hardCode = 2;
            }
            if (!down) {
                myStart.transform.rotation = Quaternion.identity;
                myStart.transform.Rotate(Vector3.up, 270);
                hardCode = 8;
            }
            if (!right) {
                myStart.transform.rotation = Quaternion.identity;
                myStart.transform.Rotate(Vector3.up, 0);
                hardCode = 4;
            }
        }
    }

    /// <summary>
    /// Uses the same placement rule as toggleEntry, applied to an exit; since both share hardCode,
    /// removing either one resets it to 0.
    /// </summary>
    public void toggleExit() {
        if (myEnd) {
            DestroyImmediate(myEnd.gameObject);
            hardCode = 0;
        } else {
            myEnd = Instantiate(circuit.ExitPrefab, transform).GetComponent<ConnectionEnd>();
            myEnd.end = this;
            if (!left) {
                myEnd.transform.rotation = Quaternion.identity;
                myEnd.transform.Rotate(Vector3.up, 180);
                hardCode = 1;
            }
            if (!up) {
                myEnd.transform.rotation = Quaternion.identity;
                myEnd.transform.Rotate(Vector3.up, 90);
                hardCode = 2;
            }
            if (!down) {
                myEnd.transform.rotation = Quaternion.identity;
                myEnd.transform.Rotate(Vector3.up, 270);
                hardCode = 8;
            }
            if (!right) {
                myEnd.transform.rotation = Quaternion.identity;
                myEnd.transform.Rotate(Vector3.up, 0);
                hardCode = 4;
            }
        }
    }

    /// <summary>
    /// Hidden entry used as a transistor's output, facing up with hardCode 2; a second call removes
    /// it.
    /// </summary>
    public void toggleTransEntry() {
        if (myStart) {
            DestroyImmediate(myStart.gameObject);
            hardCode = 0;
        } else {
            myStart = Instantiate(circuit.EntryPrefab, transform).GetComponent<ConnectionStart>();
            myStart.start = this;
            myStart.GetComponent<MeshRenderer>().enabled = false;
            myStart.transform.rotation = Quaternion.identity;
            myStart.transform.Rotate(Vector3.up, 90);
            hardCode = 2;
        }
    }

    /// <summary>
    /// Hidden exit used as a transistor input: collector faces down (hardCode 8), otherwise it
    /// faces right (hardCode 4). A second call removes it.
    /// </summary>
    public void toggleExit(bool collector) {
        if (myEnd) {
            DestroyImmediate(myEnd.gameObject);
            hardCode = 0;
        } else {
            myEnd = Instantiate(circuit.ExitPrefab, transform).GetComponent<ConnectionEnd>();
            myEnd.end = this;
            myEnd.GetComponent<MeshRenderer>().enabled = false;
            if (collector) {
                myEnd.transform.rotation = Quaternion.identity;
                myEnd.transform.Rotate(Vector3.up, 270);
                hardCode = 8;
            } else {
                myEnd.transform.rotation = Quaternion.identity;
                myEnd.transform.Rotate(Vector3.up, 0);
                hardCode = 4;
            }
        }
    }

    /// <summary>
    /// Needs up, left and down edges. Placing the transistor blocks the cell, then gives the up
    /// neighbour a down-facing hidden exit coloured c_col and the left neighbour a right-facing one
    /// coloured b_col; Update watches these two exits.
    /// </summary>
    public void toggleTransistor() {
        if (up && left && down) {
            if (!transistored) {
                transistored = true;
                blocked = true;
                transistor = Instantiate(circuit.TransistorPrefab, transform).GetComponent<Transistor>();
                up.upOrLeft.toggleExit(true);
                up.upOrLeft.myEnd.color = transistor.c_col;
                left.upOrLeft.toggleExit(false);
                left.upOrLeft.myEnd.color = transistor.b_col;
            } else {
                // Both input neighbours hold an exit at this point, so these calls remove them.
                up.upOrLeft.toggleExit();
                left.upOrLeft.toggleExit();
                // Update no longer sees the removed inputs, so the hidden output entry goes here.
                if (down.downOrRight.myStart) {
                    down.downOrRight.toggleTransEntry();
                }
                DestroyImmediate(transistor.gameObject);
                blocked = false;
                transistored = false;
            }
        } else {
            Debug.Log("Transistor brauch linken, unteren und oberen Nachbarn!");
        }
    }

    /// <summary>
    /// Colours are indices into circuit.straights: slot 1 gets e_col, slot 2 c_col and slot 4
    /// b_col. The fetched array is edited and then assigned back, because changing the array alone
    /// does not update the renderer. The input exits are recoloured to match.
    /// </summary>
    public void updateTransistorColors() {
        Material[] mats = transistor.GetComponent<MeshRenderer>().sharedMaterials;
        mats[1] = circuit.straights[transistor.e_col];
        mats[2] = circuit.straights[transistor.c_col];
        mats[4] = circuit.straights[transistor.b_col];
        up.upOrLeft.myEnd.color = transistor.c_col;
        left.upOrLeft.myEnd.color = transistor.b_col;
        transistor.GetComponent<MeshRenderer>().sharedMaterials = mats;
    }

    /// <summary>
    /// Update clears transistored every frame while block exists.
    /// </summary>
    public void toggleBlock() {
        if (blocked) {
            DestroyImmediate(block.gameObject);
            blocked = false;
        } else {
            blocked = true;
            transistored = true;
            block = Instantiate(circuit.BlockPrefab, transform);
        }
    }

    /// <summary>
    /// Toggles the vertical link to the cell below, but only when that cell exists, is not blocked,
    /// and one of the two cells already carries a route.
    /// </summary>
    public void OnMouseDown() {
        if (low && !low.blocked) {
            if (marker.active || low.marker.active) {
                if (!open) {
                    open = true;
                } else {
                    open = false;
                }
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // Each cell gets its own marker, which starts inactive, uncoloured and hidden until next
        // claims the cell.
        this.marker = Instantiate(circuit.cubePrefab).GetComponent<Connection>();
        this.marker.active = false;
        this.marker.color = null;
        this.marker.GetComponent<MeshRenderer>().enabled = false;
        // Placed 0.01 above the cell and parented to it, so it moves with the cell.
        this.marker.transform.position = transform.position + new Vector3(0f,0.01f,0f);
        this.marker.transform.parent = transform;
        if (block) {
            // A block that already exists at Start gets a random y scale between 4 and 16.
            block.transform.localScale = new Vector3(1f, Random.Range(1f,4f) * 4f, 1f);
        }
    }

    /// <summary>
    /// Relies on cells being created in ascending x, y, z order, as Circuit.create does, so the
    /// neighbours at x-1, z-1 and y-1 already exist. get returns null outside the grid, so edges on
    /// border sides stay unset. Only left, up, low and high are assigned here.
    /// </summary>
    public void init(Circuit circuit, Vector3Int circuitPos, Vector3Int dimensions, Vector3 spacings) {
        this.circuitPos = circuitPos;
        this.circuit = circuit;
        // Each layer y is offset by shift_x·y and shift_z·y. For example, with spacings (1,2,1),
        // position (3,2,1) and shift_x 0.5, the result is (3,4,1) + (1,0,0) = (4,4,1).
        transform.position = Vector3.Scale(circuitPos,spacings) + new Vector3(circuit.shift_x*circuitPos.y,0,circuit.shift_z*circuitPos.y);
        Cell tmp;
        tmp = circuit.get(circuitPos - new Vector3Int(1,0,0));
        if (tmp) {
            Edge edge = Instantiate(circuit.EdgePrefab).GetComponent<Edge>();
            edge.init(this, tmp, true);
            left = edge;
        }
        tmp = circuit.get(circuitPos - new Vector3Int(0, 0, 1));
        if (tmp) {
            Edge edge = Instantiate(circuit.EdgePrefab).GetComponent<Edge>();
            edge.init(this, tmp, false);
            up = edge;
        }
        tmp = circuit.get(circuitPos - new Vector3Int(0, 1, 0));
        // The vertical link is set on both cells, while left and up are Edge objects built from
        // this side only.
        if (tmp) {
            low = tmp;
            tmp.high = this;
        }
    }

    void Update()
    {
        // Child 0 of a marker is the vertical connector, and an open link shows it on both this
        // cell and the cell below.
        if (open) {
            this.marker.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
            low.marker.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
        } else {
            // When this link is closed, this cell's connector stays visible if the cell above
            // still uses it through its own open link, and low's connector stays visible if low's
            // link is open.
            if (!high || high && !high.open) {
                this.marker.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
            }
            if (low && !low.open) {
                low.marker.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
            }
        }
        if (block) {
            transistored = false;
        }
        // Transistor output: when both hidden input exits are satisfied and the down cell has no
        // start and no route, a hidden entry coloured e_col is created there. When either input is
        // unsatisfied, that entry is removed.
        if (transistored && up && up.upOrLeft && up.upOrLeft.myEnd && left && left.upOrLeft && left.upOrLeft.myEnd) {
            if (up.upOrLeft.myEnd.satisfied && left.upOrLeft.myEnd.satisfied) {
                if (down.downOrRight.myStart) {   //Should not happen - would block previous
                } else {
                    if (!down.downOrRight.marker.active) {
                        down.downOrRight.toggleTransEntry();
                        down.downOrRight.myStart.color = transistor.e_col;
                    }
                }
            } else {
                if (down.downOrRight.myStart) {
                    down.downOrRight.toggleTransEntry();
                }
            }
        }
    }
}
