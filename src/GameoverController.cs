using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class GameoverController : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Keeps the placed position, starts the panel at x 0, y -615.15, and slides it back in one
    /// second.
    /// </summary>
    private void Awake()
    {
        Vector3 destPos = transform.localPosition;
        transform.localPosition = new Vector3(0.0f, -615.15f, transform.localPosition.z);
        transform.DOLocalMove(destPos, 1.0f);

    }

    // Update is called once per frame
    void Update()
    {
        
    }



}
