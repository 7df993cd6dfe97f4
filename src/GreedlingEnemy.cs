/// <summary>
/// A TadoEnemy with two turns and drainCoinOnAttack set to 1.
/// </summary>
public class GreedlingEnemy : TadoEnemy
{
    public override void Init()
    {
        turns = 2;
        base.Init();
        enemyName = EnemyName.Greedling;
        drainCoinOnAttack = 1;
    }

    public override void OnTadoDeath()
    {
    }
}
