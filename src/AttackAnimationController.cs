/*
 * Records the starting local position and rotation of every attack prop in Start and hides the
 * first child, which acts as the container for all attack visuals. Each turnOn method shows that
 * container and then one prop: at level 1 a random entry from the first two slots of its array,
 * otherwise the single level-2 object. addSpell instantiates a prefab under the container and
 * removeSpell destroys it. Reset puts every prop back to its recorded pose, makes it kinematic and
 * inactive, then hides the container, so Start must have run before Reset is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class AttackAnimationController : MonoBehaviour
{
    /// <summary>
    /// First child of this object, found in Start and used as the container that every turn-on
    /// method activates and Reset deactivates.
    /// </summary>
    GameObject atkAnimation;
    public GameObject[] atkBones;
    public GameObject[] atkBoogers;
    public GameObject[] atkTeeth;
    public GameObject atkBone2;
    public GameObject atkBooger2;
    public GameObject atkTooth2;
    GameObject spellObject;
    /// <summary>
    /// Index-matched to the public arrays: entry n holds the pose of array element n as it was when
    /// Start ran.
    /// </summary>
    List<Vector3> atkBonesInitPos = new List<Vector3>();
    List<Vector3> atkBoogersInitPos = new List<Vector3>();
    List<Vector3> atkTeethInitPos = new List<Vector3>();
    Vector3 atkBone2InitPos = Vector3.zero;
    Vector3 atkBooger2InitPos = Vector3.zero;
    Vector3 atkTooth2InitPos = Vector3.zero;
    List<Quaternion> atkBonesInitRot = new List<Quaternion>();
    List<Quaternion> atkBoogersInitRot = new List<Quaternion>();
    List<Quaternion> atkTeethInitRot = new List<Quaternion>();
    /// <summary>
    /// Placeholder values; Start overwrites them with the real starting poses of the level-2
    /// objects.
    /// </summary>
    Quaternion atkBone2InitRot = Quaternion.Euler(Vector3.zero);
    Quaternion atkBooger2InitRot = Quaternion.Euler(Vector3.zero);
    Quaternion atkTooth2InitRot = Quaternion.Euler(Vector3.zero);

    void Start()
    {
        // Local pose is stored so Reset can put each prop back relative to its parent, wherever
        // the parent has moved.
        foreach (GameObject audio in atkBones)
        {
            atkBonesInitPos.Add(audio.transform.localPosition);
            atkBonesInitRot.Add(audio.transform.localRotation);
        }
        foreach (GameObject audio in atkBoogers)
        {
            atkBoogersInitPos.Add(audio.transform.localPosition);
            atkBoogersInitRot.Add(audio.transform.localRotation);
        }
        foreach (GameObject audio in atkTeeth)
        {
            atkTeethInitPos.Add(audio.transform.localPosition);
            atkTeethInitRot.Add(audio.transform.localRotation);
        }
        atkBone2InitPos = atkBone2.transform.localPosition;
        atkBone2InitRot = atkBone2.transform.localRotation;
        atkBooger2InitPos = atkBooger2.transform.localPosition;
        atkBooger2InitRot = atkBooger2.transform.localRotation;
        atkTooth2InitPos = atkTooth2.transform.localPosition;
        atkTooth2InitRot = atkTooth2.transform.localRotation;

        atkAnimation = transform.GetChild(0).gameObject;
        atkAnimation.SetActive(false);
    }


    void Update()
    {

    }

    public void turnOnBone(int _level = 1)
    {
        atkAnimation.SetActive(true);
        

        if(_level == 1)
        {
            // The integer overload of Random.Range excludes the upper bound, so n is 0 or 1 and
            // only the first two props can be chosen here.
            int n = Random.Range(0, 2);
            atkBones[n].SetActive(true);
        }
        else
        {
            atkBone2.SetActive(true);
        }
    }

    public void turnOnBooger(int _level = 1)
    {
        atkAnimation.SetActive(true);
        if (_level == 1)
        {
            int n = Random.Range(0, 2);
            atkBoogers[n].SetActive(true);
        }
        else
        {
            atkBooger2.SetActive(true);
        }
    }

    public void turnOnTooth(int _level = 1)
    {
        atkAnimation.SetActive(true);
        if (_level == 1)
        {
            int n = Random.Range(0, 2);
            atkTeeth[n].SetActive(true);
        }
        else
        {
            atkTooth2.SetActive(true);
        }
    }

    /// <summary>
    /// Only the last instantiated spell is kept in spellObject, so after two addSpell calls
    /// removeSpell destroys just the second.
    /// </summary>
    public void addSpell(GameObject _spell_object)
    {
        atkAnimation.SetActive(true);
        spellObject = Instantiate(_spell_object, Vector3.zero, Quaternion.identity);
        // Parent is set first, then the local position and rotation are zeroed, so the spell ends
        // up exactly at the container's origin whatever the parent's world pose is.
        spellObject.transform.parent = transform.GetChild(0).transform;
        spellObject.transform.localPosition = Vector3.zero;
        spellObject.transform.localRotation = Quaternion.Euler(Vector3.zero);

    }

    public void removeSpell()
    {
        Destroy(spellObject);
    }

    public void Reset()
    {
        
        // Indexes 0 to 2, so each array and its recorded lists need at least three entries or this
        // throws.
        for (int n = 0; n < 3;++n)
        {
            // Kinematic is set before the pose is restored so the physics launch started elsewhere
            // stops driving the body and the restored pose holds.
            atkBones[n].GetComponent<Rigidbody>().isKinematic = true;
            atkBones[n].transform.localPosition = atkBonesInitPos[n];
            atkBones[n].transform.localRotation = atkBonesInitRot[n];
            atkBones[n].SetActive(false);
        }

        for (int n = 0; n < 3;++n)
        {
            atkTeeth[n].GetComponent<Rigidbody>().isKinematic = true;
            atkTeeth[n].transform.localPosition = atkTeethInitPos[n];
            atkTeeth[n].transform.localRotation = atkTeethInitRot[n];
            atkTeeth[n].SetActive(false);
        }
        
        for (int n = 0; n < 3;++n)
        {
            atkBoogers[n].GetComponent<Rigidbody>().isKinematic = true;
            atkBoogers[n].transform.localPosition = atkBoogersInitPos[n];
            atkBoogers[n].transform.localRotation = atkBoogersInitRot[n];
            atkBoogers[n].SetActive(false);
        }

        atkBone2.GetComponent<Rigidbody>().isKinematic = true;
        atkBone2.transform.localPosition = atkBone2InitPos;
        atkBone2.transform.localRotation = atkBone2InitRot;
        atkBone2.SetActive(false);

        atkBooger2.GetComponent<Rigidbody>().isKinematic = true;
        atkBooger2.transform.localPosition = atkBooger2InitPos;
        atkBooger2.transform.localRotation = atkBooger2InitRot;
        atkBooger2.SetActive(false);

        atkTooth2.GetComponent<Rigidbody>().isKinematic = true;
        atkTooth2.transform.localPosition = atkTooth2InitPos;
        atkTooth2.transform.localRotation = atkTooth2InitRot;
        atkTooth2.SetActive(false);

        // The container is hidden last, after every prop has been restored and deactivated.
        atkAnimation.SetActive(false);

    }
}
