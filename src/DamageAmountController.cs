/*
 * Swings a damage marker back and forth around the Y axis. setAmount selects a texture cell that
 * matches the damage. dropDownTo schedules a rise and then destroys the object, and when
 * GodController's status is "appointment delay" it sets it to "next appointment".
 */
using UnityEngine;
using DG.Tweening;

public class DamageAmountController : MonoBehaviour
{
    public float speed;
    float offset, swingAmount, tim;
    GodController g;
 
    // Start is called before the first frame update
    void Start()
    {
        speed = Random.Range(5.0f, 8.0f);
        swingAmount = 15.0f;
        tim = Time.realtimeSinceStartup;
        g = GameObject.Find("Global").GetComponent<GodController>();
    }

    // Update is called once per frame
    void Update()
    {
        // The phase is wrapped into the range 0 to 2π so it stays small. With speed drawn from 5
        // to 8 this gives 5 to 8 radians per second, and the swing spans ±15 degrees.
        tim = (tim + Time.deltaTime * speed) % (2.0f * Mathf.PI);
        this.transform.localRotation = Quaternion.Euler(0.0f, Mathf.Sin(tim) * swingAmount, 0.0f);

    }

    public void setAmount(float damage)
    {
        damage = Mathf.Round(damage);
        // Damage is rounded first. For example, 3 gives an offset of 0.2, the third of ten cells.
        // Values outside 1 to 10 leave the texture as it is.
        float newx = ((damage - 1.0f) / 10.0f);
        if (damage > 0 && damage < 11)
        {
            Renderer rend = transform.GetChild(1).gameObject.GetComponent<MeshRenderer>();
            rend.material.mainTextureOffset = new Vector2(newx, 0.0f);
        }

    }


    public void dropDownTo(GameObject _object)
    {
        raiseUp();
    }


    void raiseUp()
    {
        // Waits 1.25 s, rises to world y 2.25 over 0.75 s with a cubic ease-in, then calls
        // deleteMe.
        transform.DOMove(new Vector3(transform.position.x, 2.25f, transform.position.z), 0.75f, false).SetDelay(1.25f).SetEase(Ease.InCubic).OnComplete(deleteMe);
    }

    void deleteMe()
    {
        if(g.status == "appointment delay")
        {
            g.status = "next appointment";
        }
        Destroy(gameObject);

    }

}
