using UnityEngine;
using TMPro;

/// <summary>
/// Sits on the GUI camera and holds the side HUD: hearts, coins, stats, trinkets, the
/// notifications and the pop-ups the controller spawns.
/// </summary>
public class GUISide : MonoBehaviour
{
	public HeartsView heartsView;
	public Light heartLight;
	public BossHeartView bossHeartView;
	public GameObject moneyCount;
	public StatsView statsView;
	public GameObject[] hudChapterDecor;

	public GameObject[] trinkets;
	public GameObject[] trinketUses;
	public TextMeshPro[] trinketUsesCount;

	public CancelView cancelView;
	public MissView missView;
	public GameObject blockBlock;

	public GUINotificationView enemyNotification;
	public GUINotificationView generalNotification;
	public GUINotificationView puzzleNotification;
	public GUINotificationView spellNotification;
	public GUINotificationView statsNotification;
	public GUINotificationView trinketNotification;

	public GameObject monsterTurnView;
	public GameObject primeWarningView;
	public GameObject ambushWarningView;
	public GameObject berserkWarningView;

	/// <summary>
	/// Pop-ups the controller copies onto the GUI camera.
	/// </summary>
	public GameObject actionPointGain;
	public GameObject manaDrainView;
	public GameObject manaGainView;
	public GameObject damageUpView;
	public GameObject loseMoveView;
	public GameObject doomedView;

	public GameObject IOSActionPointCount;
	public GameObject iOSHideSpellsButton;
	public GameObject IOSOpenSpells;
	public IOSMenuButtonView IOSMenuButtonView;

	/// <summary>
	/// Takes the hearts, coins, stats and trinkets off the screen, as while the boss sign shows.
	/// </summary>
	public void HideHud()
	{
		SetHudActive(false);
	}

	public void ShowHud()
	{
		SetHudActive(true);
	}

	void SetHudActive(bool _active)
	{
		heartsView.gameObject.SetActive(_active);
		moneyCount.SetActive(_active);
		statsView.gameObject.SetActive(_active);
		for (short i = 0; i < trinkets.Length; i++)
		{
			trinkets[i].SetActive(_active);
		}
	}
}
