/*
 * Defines a parsed layout template, three rows of single-character cells per layer plus its
 * highest digit, and a component listing easy, normal and hard enemies per layer for building
 * combinations.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class LayoutTemplate
{
    /// <summary>
    /// Row index 2 holds the first line of the template block.
    /// </summary>
    public List<List<char>> ground;
    public List<List<char>> air;
    public short groundVariety;
    public short AirVariety;
    public LayoutTemplate(List<List<char>> _ground, short _ground_variety, List<List<char>> _air, short _air_variety)
    {
        ground = _ground; air = _air; groundVariety = _ground_variety; AirVariety = _air_variety;
    }
}

public class RoomDataTemplateModel : RoomDataElement
{
    public List<EnemyName> easyGroundEnemies;
    public List<EnemyName> normalGroundEnemies;
    public List<EnemyName> hardGroundEnemies;

    public List<EnemyName> easyAirEnemies;
    public List<EnemyName> normalAirEnemies;
    public List<EnemyName> hardAirEnemies;
}
