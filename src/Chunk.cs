/*
 * Builds a box of Cell objects with a solid outer shell and an empty interior, then lets callers
 * cut openings in its faces, pick cells and link chunks together. Generate must run first: it
 * allocates cells, connectedTo and the per-chunk material that the exit setters, center lookups,
 * GetEmptyCell, SetColor and AddConnection all read. Exits only ever switch cells off and never
 * restore them.
 */
using System.Collections.Generic;
using UnityEngine;
using Gallanix;

public class Chunk : MonoBehaviour
{
    // Variables
    public Cell cellPrefab;
    public IntVector3 size;
    public IntVector3 position;
    public Direction direction;
    public bool criticalPath;
    public List<Chunk> connectedTo;

    // Exits
    private bool te = false;
    private bool be = false;
    private bool le = false;
    private bool re = false;
    private bool fe = false;
    private bool ke = false;
    /// <summary>
    /// Setting true switches off the top layer (y = size.y - 1) except its outer ring, so the
    /// opening keeps a one-cell rim; with size 5 on every axis that is x and z from 1 to 3, nine
    /// cells. Setting false only stores the flag and leaves the cells as they are.
    /// </summary>
    public bool topExit
    {
        get
        {
            return te;
        }
        set
        {
            te = value;
            for (int x = 0; x < size.x; x++)
            {
                for (int y = 0; y < size.y; y++)
                {
                    for (int z = 0; z < size.z; z++)
                    {
                        if (y == size.y - 1 && value
                         && x != 0 && y != 0 && z != 0 && x != size.x - 1 && z != size.z - 1)
                        {
                            cells[x, y, z].isActive = false;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Same rule on the floor layer y = 0, again sparing the rim cells on the x and z borders.
    /// </summary>
    public bool bottomExit
    {
        get
        {
            return be;
        }
        set
        {
            be = value;
            for (int x = 0; x < size.x; x++)
            {
                for (int y = 0; y < size.y; y++)
                {
                    for (int z = 0; z < size.z; z++)
                    {
                        if (y == 0 && value && x != 0 && z != 0 && x != size.x - 1 && y != size.y - 1 && z != size.z - 1)
                        {
                            cells[x, y, z].isActive = false;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Opens the x = 0 face inside its rim, sparing the y and z borders.
    /// </summary>
    public bool leftExit
    {
        get
        {
            return le;
        }
        set
        {
            le = value;
            for (int x = 0; x < size.x; x++)
            {
                for (int y = 0; y < size.y; y++)
                {
                    for (int z = 0; z < size.z; z++)
                    {
                        if (x == 0 && value
                        && y != 0 && z != 0 && x != size.x - 1 && y != size.y - 1 && z != size.z - 1)
                        {
                            cells[x, y, z].isActive = false;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Opens the x = size.x - 1 face by the same rule.
    /// </summary>
    public bool rightExit
    {
        get
        {
            return re;
        }
        set
        {
            re = value;
            for (int x = 0; x < size.x; x++)
            {
                for (int y = 0; y < size.y; y++)
                {
                    for (int z = 0; z < size.z; z++)
                    {
                        if (x == size.x - 1 && value
                        && x != 0 && y != 0 && z != 0 && y != size.y - 1 && z != size.z - 1)
                        {
                            cells[x, y, z].isActive = false;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Front opens the z = size.z - 1 face, while backExit below opens z = 0, both keeping the x
    /// and y rim.
    /// </summary>
    public bool frontExit
    {
        get
        {
            return fe;
        }
        set
        {
            fe = value;
            for (int x = 0; x < size.x; x++)
            {
                for (int y = 0; y < size.y; y++)
                {
                    for (int z = 0; z < size.z; z++)
                    {
                        if (z == size.z - 1 && value
                        && x != 0 && y != 0 && z != 0 && x != size.x - 1 && y != size.y - 1)
                        {
                            cells[x, y, z].isActive = false;
                        }
                    }
                }
            }
        }
    }
    public bool backExit
    {
        get
        {
            return ke;
        }
        set
        {
            ke = value;
            for (int x = 0; x < size.x; x++)
            {
                for (int y = 0; y < size.y; y++)
                {
                    for (int z = 0; z < size.z; z++)
                    {
                        if (z == 0 && value
                        && x != 0 && y != 0 && x != size.x - 1 && y != size.y - 1 && z != size.z - 1)
                        {
                            cells[x, y, z].isActive = false;
                        }
                    }
                }
            }
        }
    }

    public Material material;
    /// <summary>
    /// Private copy of material made by Generate and shared by all of this chunk's cells, so
    /// SetColor tints this chunk only and leaves the template and other chunks unchanged.
    /// </summary>
    private Material mat;
    /// <summary>
    /// Needs Generate first, since mat is null until then.
    /// </summary>
    public void SetColor(Color c)
    {
        mat.color = c;   
    }

    /// <summary>
    /// Indexed [x, y, z], and each cell's local position equals its index.
    /// </summary>
    public Cell[,,] cells;

    /// <summary>
    /// Integer division picks the middle index: size 5 gives 2, and size 4 also gives 2, the upper
    /// of the two middles.
    /// </summary>
    public Cell center
    {
        get
        {
            return cells[size.x / 2, size.y / 2, size.z / 2];
        }
    }

    /// <summary>
    /// y = 1 is the first layer above the solid floor, so this is the cell standing on the floor's
    /// middle.
    /// </summary>
    public Cell floorCenter
    {
        get
        {
            return cells[size.x / 2, 1, size.z / 2];
        }
    }

    /// <summary>
    /// Nyx.Range excludes its max, so indices run from 2 to size - 3; with size 7 that is 2 to 4,
    /// skipping the shell and the layer right beside it. It keeps redrawing until it lands on an
    /// inactive cell.
    /// </summary>
    public Cell GetEmptyCell()
    {
        Cell c = cells[Nyx.Range(2, size.x - 2), Nyx.Range(2, size.y - 2), Nyx.Range(2, size.z - 2)];
        while (c.isActive)
        {
            c = cells[Nyx.Range(2, size.x - 2), Nyx.Range(2, size.y - 2), Nyx.Range(2, size.z - 2)];
        }
        return c;
    }

    public void Generate ()
    {
        // Resets connectedTo, so links made before a later Generate call are dropped.
        connectedTo = new List<Chunk>();
        cells = new Cell[size.x, size.y, size.z];

        // A fresh Standard-shader material with the template's properties copied in gives this
        // chunk its own color.
        mat = new Material(Shader.Find("Standard"));
        mat.CopyPropertiesFromMaterial(material);
        float y = Nyx.value;
        for (int x = 0; x < size.x; x++)
        {
            for (int i = 0; i < size.y; i++)
            {
                for (int z = 0; z < size.z; z++)
                {
                    // Each cell is parented to the chunk, so localPosition (x, i, z) spaces cells
                    // one unit apart in chunk space.
                    cells[x, i, z] = Instantiate(cellPrefab, Vector3.zero, Quaternion.identity, transform);
                    cells[x, i, z].transform.localPosition = new Vector3(x, i, z);
                    cells[x, i, z].gameObject.name = "Cell (" + x + ", " + i + ", " + z + ")";
                    cells[x, i, z].gameObject.GetComponent<MeshRenderer>().material = mat;
                    // A cell on any of the six faces is solid and the rest are cleared, so a 5 x 5
                    // x 5 chunk has 98 active shell cells around 27 inactive ones.
                    if (x == 0 || i == 0 || z == 0 || x == size.x - 1 || i == size.y - 1 || z == size.z - 1)
                    {
                        cells[x, i, z].isActive = true;
                    }
                    else
                    {
                        cells[x, i, z].isActive = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Links both ways: after c is added here, the call on c finds this missing and calls back,
    /// which sees c already listed and stops, so each chunk lists the other once. Null is ignored,
    /// and both chunks need connectedTo from Generate.
    /// </summary>
    public void AddConnection(Chunk c)
    {
        if (c != null)
        {
            if (!this.connectedTo.Contains(c))
            {
                this.connectedTo.Add(c);
            }
            if (!c.connectedTo.Contains(this))
            {
                c.AddConnection(this);
            }
        }
    }
}
