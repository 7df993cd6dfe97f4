/*
 * Maps each EnemyName value to the Enemy component on a prefab loaded from the Resources Enemies
 * folder, and maps text names back to EnemyName values. Both properties build a new dictionary on
 * every read, so each read of enemies repeats every Resources.Load and GetComponent call; a caller
 * doing several lookups can keep the returned dictionary. A string can be turned into an EnemyName
 * through enemyNames, and that value can then be used as the key into enemies to reach the
 * prefab's component. The two tables differ: enemyNames accepts None and the alias Zombie, while
 * enemies has no None entry.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Model class holding references to all the enemy MonoBehaviours in the project.
/// </summary>
public class EnemyModel : MonoBehaviour {

	/// <summary>
	/// Dictionary of the enemies in the project, keyed on <see cref="EnemyName"/>.
	/// </summary>
	public Dictionary <EnemyName, Enemy> enemies {
		// Nothing is cached in a field, so changes a caller makes to the returned dictionary are
		// not seen by later reads.
		get {
			Dictionary <EnemyName, Enemy> _enemies = new Dictionary<EnemyName, Enemy> ();
			// Resources.Load returns an Object that is cast to GameObject. If no asset exists at
			// the path, the cast yields null and GetComponent then throws a
			// NullReferenceException, so every path here must name an existing prefab. The generic
			// GetComponent<Enemy> matches a component of type Enemy or any type derived from it.
			_enemies.Add (EnemyName.Blib, ((GameObject)Resources.Load ("Enemies/Blib")).GetComponent<Enemy>());
			_enemies.Add (EnemyName.GreenBlib, ((GameObject)Resources.Load ("Enemies/GreenBlib")).GetComponent<Enemy>());
			_enemies.Add (EnemyName.Shit, ((GameObject)Resources.Load ("Enemies/Shit")).GetComponent<Enemy>());
			_enemies.Add (EnemyName.Stone, ((GameObject)Resources.Load ("Enemies/Stone")).GetComponent<Enemy>());
			// From here on the component is fetched by its concrete subtype and stored upcast to
			// Enemy, so callers need a cast to reach subtype members. If the prefab lacks that
			// component, the entry holds a value that compares equal to null rather than failing
			// here.
			_enemies.Add (EnemyName.Arsemouth, ((GameObject)Resources.Load ("Enemies/Arsemouth")).GetComponent<ArsemouthEnemy>());
			_enemies.Add (EnemyName.BlueBoney, ((GameObject)Resources.Load ("Enemies/BlueBoney")).GetComponent<BlueBoneyEnemy>());
			_enemies.Add (EnemyName.PurpleBoney, ((GameObject)Resources.Load ("Enemies/PurpleBoney")).GetComponent<PurpleBoneyEnemy>());
			_enemies.Add (EnemyName.Butthead, ((GameObject)Resources.Load ("Enemies/Butthead")).GetComponent<ButtheadEnemy>());
			_enemies.Add (EnemyName.Dip, ((GameObject)Resources.Load ("Enemies/Dip")).GetComponent<DipEnemy>());
			_enemies.Add (EnemyName.DigDig, ((GameObject)Resources.Load ("Enemies/DigDig")).GetComponent<DigDigEnemy>());
			_enemies.Add (EnemyName.Fly, ((GameObject)Resources.Load ("Enemies/Fly")).GetComponent<FlyEnemy>());
			_enemies.Add (EnemyName.Hopper, ((GameObject)Resources.Load ("Enemies/Hopper")).GetComponent<HopperEnemy>());
			_enemies.Add (EnemyName.Horney, ((GameObject)Resources.Load ("Enemies/Horney")).GetComponent<HorneyEnemy>());
			_enemies.Add (EnemyName.Host, ((GameObject)Resources.Load ("Enemies/Host")).GetComponent<HostEnemy>());
			_enemies.Add (EnemyName.Imposter, ((GameObject)Resources.Load ("Enemies/Imposter")).GetComponent<ImposterEnemy>());
			_enemies.Add (EnemyName.Longit, ((GameObject)Resources.Load ("Enemies/Longit")).GetComponent<LongitEnemy>());
			_enemies.Add (EnemyName.MaskedImposter, ((GameObject)Resources.Load ("Enemies/MaskedImposter")).GetComponent<MaskedImposterEnemy>());
			_enemies.Add (EnemyName.Pooter, ((GameObject)Resources.Load ("Enemies/Pooter")).GetComponent<PooterEnemy>());
			_enemies.Add (EnemyName.WillOWisp, ((GameObject)Resources.Load ("Enemies/WillOWisp")).GetComponent<WilloWispEnemy>());
			_enemies.Add (EnemyName.Tado, ((GameObject)Resources.Load ("Enemies/Tado")).GetComponent<TadoEnemy>());
			_enemies.Add (EnemyName.BoomFly, ((GameObject)Resources.Load ("Enemies/BoomFly")).GetComponent<BoomFlyEnemy>());
			// Larry and Tader are separate keys that reuse the Tado prefab path and the TadoEnemy
			// component type. Nothing in this table tells the three entries apart.
			_enemies.Add (EnemyName.Larry, ((GameObject)Resources.Load ("Enemies/Tado")).GetComponent<TadoEnemy>());
			_enemies.Add (EnemyName.Tader, ((GameObject)Resources.Load ("Enemies/Tado")).GetComponent<TadoEnemy>());
			// Burfer loads from the "Enemies/Digdig" path and reads a DigDigEnemy, the same
			// component type used for DigDig.
			_enemies.Add (EnemyName.Burfer, ((GameObject)Resources.Load ("Enemies/Digdig")).GetComponent<DigDigEnemy>());
			// CornyDip has its own prefab but shares the DipEnemy component type with Dip.
			_enemies.Add (EnemyName.CornyDip, ((GameObject)Resources.Load ("Enemies/CornyDip")).GetComponent<DipEnemy>());
			_enemies.Add (EnemyName.GreenBlobby, ((GameObject)Resources.Load ("Enemies/GreenBlobby")).GetComponent<GreenBlobbyEnemy>());
			_enemies.Add (EnemyName.PeepEye, ((GameObject)Resources.Load ("Enemies/PeepEye")).GetComponent<PeepEyeEnemy>());
			_enemies.Add (EnemyName.Screecher, ((GameObject)Resources.Load ("Enemies/Screecher")).GetComponent<ScreecherEnemy>());
			_enemies.Add (EnemyName.Sucker, ((GameObject)Resources.Load ("Enemies/Sucker")).GetComponent<SuckerEnemy>());
			_enemies.Add (EnemyName.Stony, ((GameObject)Resources.Load ("Enemies/Stony")).GetComponent<StonyEnemy>());
			_enemies.Add (EnemyName.Curser, ((GameObject)Resources.Load ("Enemies/Curser")).GetComponent<CurserEnemy>());
			_enemies.Add (EnemyName.Poofer, ((GameObject)Resources.Load ("Enemies/Poofer")).GetComponent<PooferEnemy>());
			_enemies.Add (EnemyName.MegaPoofer, ((GameObject)Resources.Load ("Enemies/MegaPoofer")).GetComponent<MegaPooferEnemy>());
			_enemies.Add (EnemyName.RedBlobby, ((GameObject)Resources.Load ("Enemies/RedBlobby")).GetComponent<RedBlobbyEnemy>());
			_enemies.Add (EnemyName.BlackBlobby, ((GameObject)Resources.Load ("Enemies/BlackBlobby")).GetComponent<BlackBlobbyEnemy>());
			_enemies.Add (EnemyName.Spookie, ((GameObject)Resources.Load ("Enemies/Spookie")).GetComponent<SpookieEnemy>());
			// The two MirrorHaunt keys load separate prefabs that both carry a MirrorHauntEnemy.
			_enemies.Add (EnemyName.MirrorHauntLeft, ((GameObject)Resources.Load ("Enemies/MirrorHauntLeft")).GetComponent<MirrorHauntEnemy>());
			_enemies.Add (EnemyName.MirrorHauntRight, ((GameObject)Resources.Load ("Enemies/MirrorHauntRight")).GetComponent<MirrorHauntEnemy>());
			_enemies.Add (EnemyName.Hanger, ((GameObject)Resources.Load ("Enemies/Hanger")).GetComponent<HangerEnemy>());
			_enemies.Add (EnemyName.Isaacs, ((GameObject)Resources.Load ("Enemies/Isaacs")).GetComponent<IsaacsEnemy>());
			_enemies.Add (EnemyName.MeatGolem, ((GameObject)Resources.Load ("Enemies/MeatGolem")).GetComponent<MeatGolemEnemy>());
			_enemies.Add (EnemyName.FloatingCultist, ((GameObject)Resources.Load ("Enemies/FloatingCultist")).GetComponent<FloatingCultistEnemy>());
			_enemies.Add (EnemyName.WalkingCultist, ((GameObject)Resources.Load ("Enemies/WalkingCultist")).GetComponent<WalkingCultistEnemy>());
			_enemies.Add (EnemyName.Tutorial, ((GameObject)Resources.Load ("Enemies/Tutorial")).GetComponent<TutorialEnemy>());
			_enemies.Add (EnemyName.Leechling, ((GameObject)Resources.Load ("Enemies/Leechling")).GetComponent<LeecherEnemy>());
			_enemies.Add (EnemyName.Greedling, ((GameObject)Resources.Load ("Enemies/Greedling")).GetComponent<GreedlingEnemy>());
			_enemies.Add (EnemyName.RedCultist, ((GameObject)Resources.Load ("Enemies/RedCultist")).GetComponent<RedCultistEnemy>());
			_enemies.Add (EnemyName.Flipper, ((GameObject)Resources.Load ("Enemies/Flipper")).GetComponent<FlipperEnemy>());
			// EnemyName.None has no entry, so indexing the result with None, or with any value not
			// added above, throws KeyNotFoundException; TryGetValue or ContainsKey avoids that.
			return _enemies;
		}
	}

	/// <summary>
	/// Dictionary of the string name for each <see cref="EnemyName"/>.
	/// </summary>
	public Dictionary<string, EnemyName> enemyNames {
		// Also rebuilt on every read. Keys use the default case-sensitive string comparer, so a
		// lookup must match the member name exactly. For example, "Blib" finds EnemyName.Blib,
		// while "blib" throws KeyNotFoundException through the indexer.
		get {
			Dictionary <string, EnemyName> _enemyNames = new Dictionary<string, EnemyName> ();
			// None is accepted in two spellings, capitalised and lower case; it is the only value
			// with a lower-case key.
			_enemyNames.Add ("None", EnemyName.None);
			_enemyNames.Add ("none", EnemyName.None);
			// Enum ToString yields the member name, so each key equals the identifier; for
			// example, EnemyName.PeepEye gives "PeepEye". Add throws ArgumentException on a
			// duplicate key, so each member may appear only once.
			_enemyNames.Add (EnemyName.Blib.ToString (), EnemyName.Blib);
			_enemyNames.Add (EnemyName.GreenBlib.ToString (), EnemyName.GreenBlib);
			_enemyNames.Add (EnemyName.Shit.ToString (), EnemyName.Shit);
			_enemyNames.Add (EnemyName.Stone.ToString (), EnemyName.Stone);
			_enemyNames.Add (EnemyName.Arsemouth.ToString (), EnemyName.Arsemouth);
			_enemyNames.Add (EnemyName.BlueBoney.ToString (), EnemyName.BlueBoney);
			_enemyNames.Add (EnemyName.PurpleBoney.ToString (), EnemyName.PurpleBoney);
			_enemyNames.Add (EnemyName.Butthead.ToString (), EnemyName.Butthead);
			_enemyNames.Add (EnemyName.Dip.ToString (), EnemyName.Dip);
			_enemyNames.Add (EnemyName.DigDig.ToString (), EnemyName.DigDig);
			_enemyNames.Add (EnemyName.Fly.ToString (), EnemyName.Fly);
			_enemyNames.Add (EnemyName.Hopper.ToString (), EnemyName.Hopper);
			_enemyNames.Add (EnemyName.Horney.ToString (), EnemyName.Horney);
			_enemyNames.Add (EnemyName.Host.ToString (), EnemyName.Host);
			_enemyNames.Add (EnemyName.Imposter.ToString (), EnemyName.Imposter);
			_enemyNames.Add (EnemyName.Longit.ToString (), EnemyName.Longit);
			_enemyNames.Add (EnemyName.MaskedImposter.ToString (), EnemyName.MaskedImposter);
			_enemyNames.Add (EnemyName.Pooter.ToString (), EnemyName.Pooter);
			_enemyNames.Add (EnemyName.WillOWisp.ToString (), EnemyName.WillOWisp);
			_enemyNames.Add (EnemyName.Tado.ToString (), EnemyName.Tado);
			_enemyNames.Add (EnemyName.BoomFly.ToString (), EnemyName.BoomFly);
			_enemyNames.Add (EnemyName.Larry.ToString (), EnemyName.Larry);
			_enemyNames.Add (EnemyName.Tader.ToString (), EnemyName.Tader);
			_enemyNames.Add (EnemyName.Burfer.ToString (), EnemyName.Burfer);
			_enemyNames.Add (EnemyName.GreenBlobby.ToString (), EnemyName.GreenBlobby);
			_enemyNames.Add (EnemyName.CornyDip.ToString (), EnemyName.CornyDip);
			_enemyNames.Add (EnemyName.PeepEye.ToString (), EnemyName.PeepEye);
			_enemyNames.Add (EnemyName.Screecher.ToString (), EnemyName.Screecher);
			_enemyNames.Add (EnemyName.Sucker.ToString (), EnemyName.Sucker);
			_enemyNames.Add (EnemyName.Stony.ToString (), EnemyName.Stony);
			_enemyNames.Add (EnemyName.Curser.ToString (), EnemyName.Curser);
			_enemyNames.Add (EnemyName.Poofer.ToString (), EnemyName.Poofer);
			_enemyNames.Add (EnemyName.MegaPoofer.ToString (), EnemyName.MegaPoofer);
			_enemyNames.Add (EnemyName.RedBlobby.ToString (), EnemyName.RedBlobby);
			_enemyNames.Add (EnemyName.BlackBlobby.ToString (), EnemyName.BlackBlobby);
			_enemyNames.Add (EnemyName.Spookie.ToString (), EnemyName.Spookie);
			_enemyNames.Add (EnemyName.MirrorHauntLeft.ToString (), EnemyName.MirrorHauntLeft);
			_enemyNames.Add (EnemyName.MirrorHauntRight.ToString (), EnemyName.MirrorHauntRight);
			_enemyNames.Add (EnemyName.Hanger.ToString (), EnemyName.Hanger);
			_enemyNames.Add (EnemyName.Isaacs.ToString (), EnemyName.Isaacs);
			_enemyNames.Add (EnemyName.MeatGolem.ToString (), EnemyName.MeatGolem);
			_enemyNames.Add (EnemyName.FloatingCultist.ToString (), EnemyName.FloatingCultist);
			_enemyNames.Add (EnemyName.WalkingCultist.ToString (), EnemyName.WalkingCultist);
			_enemyNames.Add (EnemyName.Tutorial.ToString (), EnemyName.Tutorial);
			_enemyNames.Add (EnemyName.Leechling.ToString (), EnemyName.Leechling);
			_enemyNames.Add (EnemyName.Greedling.ToString (), EnemyName.Greedling);
			_enemyNames.Add (EnemyName.RedCultist.ToString (), EnemyName.RedCultist);
			_enemyNames.Add (EnemyName.Flipper.ToString (), EnemyName.Flipper);
			// "Zombie" is an extra alias that resolves to EnemyName.Tado, and through enemies it
			// reaches the Tado prefab's TadoEnemy component.
			_enemyNames.Add ("Zombie", EnemyName.Tado);
			// A name that resolves here but has no entry in enemies, such as None, fails only
			// later, when the resulting value is used as a key into enemies.
			return _enemyNames;
		}
	}
}
