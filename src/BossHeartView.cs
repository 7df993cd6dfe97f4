/*
 * Idles a boss heart display. It drops in with a bounce, then swings about its local Y axis with a
 * randomized speed, phase and amplitude. SetHealth and SetMoves write its two labels, and Hide
 * lifts it away and deactivates it.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

public class BossHeartView : MonoBehaviour
{
    public TextMeshPro health;
    public TextMeshPro moves;
    public float speed;
    public float speedOffset;
    private float rotationOffset;
    private float offset;
    private float swingAmount;
    private float tim;

    public Vector3 initialPosition;

    private void Awake()
    {
        speedOffset = 0f;
        rotationOffset = 0f;
        speed = Random.Range(0.01f, 0.04f);
        offset = Random.value * 5f;
        swingAmount = Random.value * 15f;
        tim = Time.realtimeSinceStartup;
        initialPosition = transform.localPosition;
        transform.localPosition = initialPosition + new Vector3(0f, 0.2f, 0f);

        transform.DOLocalMove(initialPosition, 1f).SetEase(Ease.OutBounce);
    }

    private void FixedUpdate()
    {
        if (speedOffset > 1f)
        {
            // Decays by 1% per fixed step toward the resting value 1, so a raised speedOffset
            // speeds the swing only briefly.
            speedOffset *= 0.99f;
        }
        else if (speedOffset != 1f)
        {
            speedOffset = 1f;
        }

        if (rotationOffset > 0.1f)
        {
            rotationOffset *= 0.99f;
        }
        else if (rotationOffset != 0f)
        {
            rotationOffset = 0f;
        }
    }

    void Update()
    {
        // The phase grows by (deltaTime + speedOffset) * speed and wraps at 2π. For example, speed
        // 0.02, speedOffset 1 and deltaTime 0.016 add about 0.0203 per frame.
        tim = (tim + (Time.deltaTime + speedOffset) * speed) % (Mathf.PI * 2f);
        transform.localRotation = Quaternion.Euler(0f, Mathf.Sin(tim + offset) * (swingAmount + rotationOffset), 0f);
    }

    public void SetHealth(float _health)
    {
        health.text = "" + _health;
    }

    public void SetMoves(int _moves)
    {
        moves.text = "" + _moves;
    }

    public void Hide()
    {
        transform.DOLocalMove(initialPosition + new Vector3(0f, 0.2f, 0f), 1f).SetEase(Ease.InOutQuad).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
}
