/// <summary>
/// Pairs a mana type with an amount; the one-argument constructor leaves amount at 0.
/// </summary>
public class ComboObject
{
    public ManaType combo_type;
    public float amount;

    public ComboObject(ManaType _combo_type)
    {
        combo_type = _combo_type;
    }

    public ComboObject(ManaType _combo_type, float _amount)
    {
        combo_type = _combo_type;
        amount = _amount;
    }
}
