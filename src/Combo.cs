/*
 * Describes one combo as a block type, an amount, an icon object and a size level of Small, Medium
 * or Large. The properties read and write their private fields without any checks. Type is
 * virtual, so subclasses can override it.
 */
using UnityEngine;

[System.Serializable]
public class Combo : BumboElement
{
    public enum Level
    {
        Small,
        Medium,
        Large
    }
    private Level level;
    private Block.BlockType type;
    private int amount;
    private GameObject icon;
    public virtual Block.BlockType Type
    {
        get { return type; }
        set { type = value; }
    }
    public int Amount
    {
        get { return amount; }
        set { amount = value; }
    }
    public GameObject Icon
    {
        get { return icon; }
        set { icon = value; }
    }
    public Level ComboLevel
    {
        get { return level; }
        set { level = value; }
    }
}
