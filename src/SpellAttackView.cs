/*
 * Groups references to the spell attack objects and particle emitters, with no behaviour of its
 * own.
 */
using DG.Tweening;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

public class SpellAttackView : MonoBehaviour
{
    public GameObject bigRock;
    public GameObject mamaShoe;
    public PeeParticleView peeParticle;
    public PeeParticleView acidParticle;
    public PeeParticleView brimstoneParticle;
    
    public GameObject rockFriend;
    
    public GameObject bigBorf;
    /// <summary>
    /// Arrays hold several instances of one attack, filled in the inspector.
    /// </summary>
    public GameObject[] borf;
    
    public GameObject meatHook;
    
    public GameObject exorcismKit;

    public ComboBoogerMegaView flush;
    
    public GameObject ecoli;
    public GameObject hairBall;
    public GameObject[] hatPin;
    public GameObject attackFly;
    
    public FlashBulbView flashBulbView;
}
