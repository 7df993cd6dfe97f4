/*
 * Shows one floor, one bumbo and one boss on a sign by activating the matching entry of each array
 * and hiding the rest. UpdateSign applies all three in turn.
 */
using System;
using UnityEngine;

public class BossSignView : BumboElement
{
	public Camera camera;
	public GameObject[] floors;
	public GameObject[] bosses;
	public GameObject[] bumbos;
	public GameObject[] tips;

	public BossSignView ()
	{
	}

	public void UpdateSign(int _floor, CharacterSheet.BumboType _bumbo, BossName _boss)
	{
		SetFloor(_floor);
		SetBumbo(_bumbo);
		SetBosses(_boss);
	}

	public void SetFloor(int _floor)
	{
		for (int i = 0; i < floors.Length; i++)
		{
			// Floors are 1-based here: floor 1 shows floors[0], and a floor outside 1..Length
			// leaves all of them hidden.
			floors[i].SetActive(i == _floor - 1);
		}
	}
		
	public void SetBosses(BossName _boss)
	{
		for (int i = 0; i < bosses.Length; i++)
		{
            bosses[i].SetActive(i == (int)_boss);
		}
        for (int i = 0; i < tips.Length; i++)
        {
            tips[i].SetActive(false);
        }
        // Each boss owns two consecutive tips, one picked at random. Boss 3 shows tips[6] or
        // tips[7], since the integer Range(0, 2) excludes 2.
        tips[(int)_boss * 2 + UnityEngine.Random.Range(0, 2)].SetActive(true);
	}

	public void SetBumbo(CharacterSheet.BumboType _bumbo)
	{
		for (int i = 0; i < bumbos.Length; i++)
		{
			bumbos[i].SetActive(i == (int)_bumbo);
		}
	}
}
