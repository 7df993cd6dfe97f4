/*
 * Shows the action point count as a row of meshes. Each setter stores action_points, sends it to
 * the Animator's "Action Points" integer and re-skins the meshes so that the first action_points
 * of them use the lit half of their texture. Init should run first, giving each mesh a fresh copy
 * of its material before offsets are changed.
 */
using UnityEngine;

public class ActionPointObject : BumboElement 
{

    public GameObject[] action_point_objects;
    public BlockDustView[] action_point_dust;
    public short action_points;
    public GameObject actionPointCount;
    /// <summary>
    /// Remembers which slots were lit at the last refresh so dust plays only when a slot turns on;
    /// sized 9, so action_point_objects must hold at most 9 entries.
    /// </summary>
    private bool[] actionPointsActive = new bool[9];

    public void Init()
    {
        for (short index = 0; index < action_point_objects.Length; index++)
        {
            action_point_objects[index].GetComponent<MeshRenderer>().material = new Material(action_point_objects[index].GetComponent<MeshRenderer>().material);
        }

        resetActionPoints();

    }

    void OnEnable()
    {
        // Re-sends the stored count on activation, covering changes made by SetActionPoints while
        // the object was inactive.
        Enabled();
    }

    void Enabled()
    {
        GetComponent<Animator>().SetInteger("Action Points", action_points);
    }

    void UpdateCount() {
    }

    public void resetActionPoints()
    {
        UpdateCount();
    }

    public void removeActionPoint(int _removal = 1)
    {
        // No clamping: the count can go negative, and a count of zero or less lights no slot.
        action_points -= (short)_removal;
        GetComponent<Animator>().SetInteger("Action Points", action_points);

        setMaterials();

        UpdateCount();
    }

    public void addActionPoint(int _addition = 1)
    {
        action_points += (short)_addition;
        GetComponent<Animator>().SetInteger("Action Points", action_points);

        setMaterials();
        
        UpdateCount();
    }

    public bool hasActionPoints()
    {
        return action_points > 0 ? true : false;
    }

    public void SetActionPoints(int _action_points)
    {
        action_points = (short)_action_points;
        // The Animator is only updated while the component is active and enabled.
        if (isActiveAndEnabled)
        {
            GetComponent<Animator>().SetInteger("Action Points", _action_points);
        }

        setMaterials();
        
        UpdateCount();
    }

    private void setMaterials()
    {
        for (short index = 0; index < action_point_objects.Length; index++)
        {

            // Slot index i is lit when i+1 <= action_points: 3 points light indexes 0, 1 and 2
            // with offset (0, 0.5), and the rest get (0, 0).
            if (index + 1 <= action_points)
            {
                action_point_objects[index].GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0, .5f));
                // Dust plays only on the change from unlit to lit, not on every refresh.
                if (!actionPointsActive[index])
                {
                    action_point_dust[index].Play();
                }
                actionPointsActive[index] = true;
            }
            else
            {
                action_point_objects[index].GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0, 0));
                actionPointsActive[index] = false;
            }
        }
    }
}
