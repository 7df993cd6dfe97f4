/// <summary>
/// The room save GodController keeps; nothing is stored in it yet.
/// </summary>
[System.Serializable]
public class SaveData
{
}
