/// <summary>
/// A grid cell an enemy heads for, such as the guard spot from Enemy.PathFindToGuard.
/// </summary>
[System.Serializable]
public class EnemyPosition : Position
{
	public EnemyPosition(int _x, int _y) : base(_x, _y)
	{
	}
}
