/*
 * Enemy tagged with a BossName whose Despawn routes to BossDespawn.
 */
using UnityEngine;

using DG.Tweening;

using PathologicalGames;

public class Boss : Enemy
{
    public BossName bossName;

    public override void Despawn()
    {
        BossDespawn();
    }
}
