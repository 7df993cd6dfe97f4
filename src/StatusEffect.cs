/*
 * Plain data holders: StatusEffect bundles blind, poison and sleep flags with knockback and splash
 * amounts, all off or zero by default, and Vector2Int is a serializable pair of integer
 * coordinates.
 */
using UnityEngine;

public class StatusEffect {

    public StatusEffect()
    {
        blind = false;
        knockback = 0;
        poison = false;
        sleep = false;
        splash = 0;
    }

    public StatusEffect(bool _blind, float _knockback, bool _poison, bool _sleep, float _splash)
    {
        blind = _blind;
        knockback = _knockback;
        poison = _poison;
        sleep = _sleep;
        splash = _splash;
    }

    public bool blind { get; set; }
    public float knockback { get; set; }
    public bool poison { get; set; }
    public bool sleep { get; set; }
    public float splash { get; set; }
}
[System.Serializable]
public class Vector2Int
{ 
    public int x;
    public int y;
    public Vector2Int(int _x, int _y)
    {
        x = _x;
        y = _y;
    }
}
