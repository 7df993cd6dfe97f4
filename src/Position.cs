/// <summary>
/// Serializable pair of integer x and y coordinates.
/// </summary>
[System.Serializable]
public class Position
{
    public int x;
    public int y;

    public Position(int _x, int _y)
    {
        x = _x;
        y = _y;
    }
}
