/*
 * Blows a pooled group of gib pieces apart, then restores it before returning it to the pool.
 * Splode records each child's world pose, makes its rigidbody non-kinematic and pushes it outward
 * from the parent's position. Despawn freezes the children again, puts back the recorded poses by
 * child index and despawns the parent into the pool named "Pool".
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class Gibs : MonoBehaviour
{
    List<Vector3> original_positions = new List<Vector3>();
    List<Quaternion> original_rotations = new List<Quaternion>();

    void OnEnable()
    {
    }

    void Update()
    {
    }

    public void Splode()
    {
        // Clearing first means only the poses from the latest explosion are kept.
        original_positions.Clear();
        original_rotations.Clear();

        for (int i = 0; i < transform.childCount; i++)
        {
            original_positions.Add(transform.GetChild(i).transform.position);
            original_rotations.Add(transform.GetChild(i).transform.rotation);
            transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = false;
            // Random force of 150 to 250, with a radius of 10 around the group's centre.
            transform.GetChild(i).GetComponent<Rigidbody>().AddExplosionForce(Random.Range(150f, 250f), transform.position, 10);
        }
    }

    public void Despawn()
    {
        // Poses are read by child index, so Splode must have run with the same number of children.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = true;
            transform.GetChild(i).transform.position = original_positions[i];
            transform.GetChild(i).transform.rotation = original_rotations[i];
        }
        PoolManager.Pools["Pool"].Despawn(this.transform);
    }
}
