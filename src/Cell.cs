/*
 * Switches one grid cell's collider and renderer on or off together through isActive, so an
 * inactive cell is both invisible and passable.
 */
using UnityEngine;

public class Cell : MonoBehaviour
{
    // Cache
    private BoxCollider collide;
    private MeshRenderer rend;
    public bool isActive
    {
        get
        {
            return active;
        }
        set
        {
            active = value;
            SetCollider(value);
            SetRenderer(value);
        }
    }

    private bool active = false;

    /// <summary>
    /// Both components are looked up on first use and then cached.
    /// </summary>
    private void SetCollider(bool a)
    {
        if (collide == null)
            collide = GetComponent<BoxCollider>();
        collide.enabled = a;
    }

    private void SetRenderer(bool a)
    {
        if (rend == null)
            rend = GetComponent<MeshRenderer>();
        rend.enabled = a;
    }
}
