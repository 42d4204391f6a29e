/*
 * Plays one-shot sounds by spawning prefabs. Each public Play method starts a coroutine on this
 * component. The coroutine waits the given number of seconds, loads its prefab from Resources the
 * first time that sound is needed, and instantiates a copy at the world origin. Loaded prefabs are
 * kept in one field per sound, so later plays skip the load. Spawned copies are neither tracked
 * nor destroyed here, so anything that stops or removes them lies outside this class.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Class that give access to individual sounds.
/// </summary>
public class Sound : SingletonMono<Sound> {

	/// <summary>
	/// Each field caches the prefab for one sound. It is null until the matching coroutine first
	/// runs, and after that every play of that sound reuses it.
	/// </summary>
	GameObject shieldSound;
	GameObject acidSound;
	GameObject arrowSwing;
	GameObject cactusSound;
	GameObject maceSound;
	GameObject rubiesSound;
	GameObject lockSound;
	GameObject teleportSound;
	GameObject clashSound;
	GameObject coinSound;
	GameObject rubySound;
	GameObject sapphireSound;
	GameObject potionBadSound;
	GameObject potionGoodSound;
	GameObject powerSound;
	GameObject wrongMoveSound;
	GameObject mimicRoarSound;
	GameObject fireExplosionSound;
	GameObject oreSound;
	/// <summary>
	/// soundFromTrapSound caches the FireFromTrapSound prefab and arrowSwing caches ArrowSwing, so
	/// field names do not always match resource names; check the path in the coroutine before
	/// relying on a name.
	/// </summary>
	GameObject soundFromTrapSound;
	GameObject swordSound;
	GameObject electricitySound;
	GameObject menuButtonSound;


	/// <summary>
	/// Clears every cache, so each sound is loaded from Resources again on its first play after
	/// this component wakes. The fields would be null by default anyway; this only makes the
	/// starting state explicit.
	/// </summary>
	private void Awake()
	{
		shieldSound = null;
		acidSound = null;
		arrowSwing = null;
		cactusSound = null;
		maceSound = null;
		rubiesSound = null;
		lockSound = null;
		teleportSound = null;
		clashSound = null;
		coinSound = null;
		rubySound = null;
		sapphireSound = null;
		potionBadSound = null;
		potionGoodSound = null;
		powerSound = null;
		wrongMoveSound = null;
		mimicRoarSound = null;
		fireExplosionSound = null;
		oreSound = null;
		soundFromTrapSound = null;
		swordSound = null;
		electricitySound = null;
		menuButtonSound = null;
	}


	/// <summary>
	/// Every public Play method works this way: it returns at once, and the prefab is spawned only
	/// when the coroutine resumes from its wait. This holds even for a delay of 0, because the call
	/// itself ends at the first yield.
	/// </summary>
	public void PlayMenuButtonSound (float delay = 0f)
	{
		// The coroutine belongs to this component. If this GameObject is deactivated or destroyed
		// before the delay ends, the coroutine stops and the sound never spawns.
		StartCoroutine (PlayMenuButtonSoundSoundCoroutine (delay));
	}


	/// <summary>
	/// Calls are independent of each other. Two calls with overlapping delays start two coroutines
	/// and spawn two copies, so the sounds overlap rather than one restarting the other.
	/// </summary>
	public void PlayElectricitySound (float delay = 0f)
	{
		StartCoroutine (PlayElectricitySoundCoroutine (delay));
	}


	public void PlaySoundFromSword (float delay = 0f)
	{
		StartCoroutine (PlaySoundFromSwordCoroutine (delay));
	}


	/// <summary>
	/// Spawns the FireFromTrapSound prefab, cached in soundFromTrapSound.
	/// </summary>
	public void PlaySoundFromTrap (float delay = 0f)
	{
		StartCoroutine (PlaySoundFromTrapSoundCoroutine (delay));
	}


	public void PlayOreSound (float delay = 0f)
	{
		StartCoroutine (PlayOreSoundCoroutine (delay));
	}


	public void PlayFireExplosionSound (float delay = 0f)
	{
		StartCoroutine (PlayFireExplosionSoundCoroutine (delay));
	}


	public void PlayLockSound (float delay = 0f)
	{
		StartCoroutine (PlayLockSoundCoroutine (delay));
	}


	public void PlayTeleportSound (float delay = 0f)
	{
		StartCoroutine (PlayTeleportSoundCoroutine (delay));
	}


	public void PlayClashSound (float delay = 0f)
	{
		StartCoroutine (PlayClashSoundCoroutine (delay));
	}


	public void PlayCoinSound (float delay = 0f)
	{
		StartCoroutine (PlayCoinSoundCoroutine (delay));
	}


	public void PlayRubySound (float delay = 0f)
	{
		StartCoroutine (PlayRubySoundCoroutine (delay));
	}


	public void PlaySapphireSound (float delay = 0f)
	{
		StartCoroutine (PlaySapphireSoundCoroutine (delay));
	}


	public void PlayPotionBadSound (float delay = 0f)
	{
		StartCoroutine (PlayPotionBadSoundCoroutine (delay));
	}


	public void PlayPotionGoodSound (float delay = 0f)
	{
		StartCoroutine (PlayPotionGoodSoundCoroutine (delay));
	}


	public void PlayPowerSound (float delay = 0f)
	{
		StartCoroutine (PlayPowerSoundCoroutine (delay));
	}


	public void PlayWrongMoveSound (float delay = 0f)
	{
		StartCoroutine (PlayWrongMoveSoundCoroutine (delay));
	}


	/// <summary>
	/// Plays the MacePunchSound prefab. The rubies method below plays a different prefab with its
	/// own cache.
	/// </summary>
	public void PlayMaceSound (float delay = 0f)
	{
		StartCoroutine (PlayMaceSoundAfterDelay (delay));
	}


	public void PlayMaceRubiesSound (float delay = 0f)
	{
		StartCoroutine (PlayMaceRubiesSoundAfterDelay (delay));
	}


	public void PlayCactusThornSound (float delay = 0f)
	{
		StartCoroutine (PlayCactusThornSoundAfterDelay (delay));
	}


	public void PlayAcidSound (float delay = 0f)
	{
		StartCoroutine (PlayAcidSoundAfterDelay (delay));
	}


	public void PlayArrowSwingSound (float delay = 0f)
	{
		StartCoroutine (PlayArrowSwingAfterDelay (delay));
	}


	/// <summary>
	/// These last methods name their coroutines AfterDelay instead of Coroutine, but the wait, load
	/// and spawn steps are the same as in the others.
	/// </summary>
	public void PlayShieldHitSound (float delay = 0f)
	{
		StartCoroutine (PlayShieldHitSoundAfterDelay (delay));
	}


	public void PlayMimicRoarSound (float delay = 0f)
	{
		StartCoroutine (PlayMimicRoarAfterDelay (delay));
	}


	/// <summary>
	/// The cache is checked only after the wait. If several calls come before the first load, the
	/// first coroutine to resume fills the field and the rest reuse it, since coroutines resume one
	/// at a time on the main thread.
	/// </summary>
	private IEnumerator PlayMenuButtonSoundSoundCoroutine (float delay)
	{
		// simply wait for the delay (in seconds)
		yield return new WaitForSeconds (delay);

		// This is UnityEngine.Object equality, which also reports a destroyed object as null, so
		// such a reference is loaded again instead of being reused.
		if (menuButtonSound == null) {
			// The path is relative to a Resources folder and has no extension. If nothing is
			// found, Load returns null, the cache stays null so every call retries, and
			// Instantiate receives null. If the asset is not a GameObject, the cast throws.
			menuButtonSound = (GameObject)Resources.Load ("Prefabs/SoundPrefabs/MenuButtonClickSoundPrefab");		
		}
		// Spawns with no rotation and no parent, so the copy is a root object in the scene and
		// outlives this component.
		Instantiate (menuButtonSound, new Vector3 (0,0,0), Quaternion.identity);
	}


	private IEnumerator PlayElectricitySoundCoroutine (float delay)
	{
		// simply wait for the delay (in seconds)
		yield return new WaitForSeconds (delay);

		if (electricitySound == null) {
			// The prefab is found only by this path string, so renaming or moving the asset breaks
			// this sound at run time, not at compile time.
			electricitySound = (GameObject)Resources.Load ("Prefabs/SoundPrefabs/ElectricitySound");		
		}
		Instantiate (electricitySound, new Vector3 (0,0,0), Quaternion.identity);
	}


	private IEnumerator PlaySoundFromSwordCoroutine (float delay)
	{
		// simply wait for the delay (in seconds)
		yield return new WaitForSeconds (delay);

		if (swordSound == null) {
			swordSound = (GameObject)Resources.Load ("Prefabs/SoundPrefabs/SwordSound");		
		}
		Instantiate (swordSound, new Vector3 (0,0,0), Quaternion.identity);
	}


	private IEnumerator PlaySoundFromTrapSoundCoroutine (float delay)
	{
		// simply wait for the delay (in seconds)
		yield return new WaitForSeconds (delay);

		if (soundFromTrapSound == null) {
			// Loaded through PlaySoundFromTrap; the resource is FireFromTrapSound, not a name
			// built from the field.
			soundFromTrapSound = (GameObject)Resources.Load ("Prefabs/SoundPrefabs/FireFromTrapSound");		
		}
		Instantiate (soundFromTrapSound, new Vector3 (0,0,0), Quaternion.identity);
	}


	private IEnumerator PlayOreSoundCoroutine (float delay)
	{
		// simply wait for the delay (in seconds)
		yield return new WaitForSeconds (delay);

		if (oreSound == null) {
			oreSound = (GameObject)Resources.Load ("Prefabs/SoundPrefabs/OreSound");	
		}
		Instantiate (oreSound, new Vector3 (0,0,0), Quaternion.identity);
	}


	private IEnumerator PlayFireExplosionSoundCoroutine (float delay)
	{
		// simply wait for the delay (in seconds)
		yield return new WaitForSeconds (delay);

		if (fireExplosionSound == null) {
			fireExplosionSound = (GameObject)Resources.Load ("Prefabs/SoundPrefabs/FireExplosionSound");		
		}
		Instantiate (fireExplosionSound, new Vector3 (0,0,0), Quaternion.identity);
	}


	/// <summary>
	/// The mimic roar follows the same pattern; it is reached from PlayMimicRoarSound.
	/// </summary>
	private IEnumerator PlayMimicRoarAfterDelay (float delay)
	{
		// simply wait for the delay (in seconds)
		yield return new WaitForSeconds (delay);

		if (mimicRoarSound == null) {
			mimicRoarSound = (GameObject)Resources.Load ("Prefabs/SoundPrefabs/MimicRoarSound");		
		}
		Instantiate (mimicRoarSound, new Vector3 (0,0,0), Quaternion.identity);
	}


	private IEnumerator PlayShieldHitSoundAfterDelay (float delay)
	{
		// simply wait for the delay (in seconds)
		yield return new WaitForSeconds (delay);

		if (shieldSound == null) {
			shieldSound = (GameObject)Resources.Load ("Prefabs/SoundPrefabs/ShieldHitSound");		
		}
		Instantiate (shieldSound, new Vector3 (0,0,0), Quaternion.identity);
	}


	private IEnumerator PlayAcidSoundAfterDelay (float delay)
	{
		// simply wait for the delay (in seconds)
		yield return new WaitForSeconds (delay);

		if (acidSound == null) {
			acidSound = (GameObject)Resources.Load ("Prefabs/SoundPrefabs/AcidSound");		
		}
		Instantiate (acidSound, new Vector3 (0,0,0), Quaternion.identity);
	}


	private IEnumerator PlayArrowSwingAfterDelay (float delay)
	{
		// simply wait for the delay (in seconds)
		yield return new WaitForSeconds (delay);

		if (arrowSwing == null) {
			arrowSwing = (GameObject)Resources.Load ("Prefabs/SoundPrefabs/ArrowSwing");		
		}
		Instantiate (arrowSwing, new Vector3 (0,0,0), Quaternion.identity);
	}


	private IEnumerator PlayCactusThornSoundAfterDelay (float delay)
	{
		// simply wait for the delay (in seconds)
		yield return new WaitForSeconds (delay);

		if (cactusSound == null) {
			cactusSound = (GameObject)Resources.Load ("Prefabs/SoundPrefabs/CactusSound");		
		}
		Instantiate (cactusSound, new Vector3 (0,0,0), Quaternion.identity);
	}


	private IEnumerator PlayMaceSoundAfterDelay (float delay)
	{
		// simply wait for the delay (in seconds)
		yield return new WaitForSeconds (delay);

		if (maceSound == null) {
			// The mace hit loads MacePunchSound into maceSound. The rubies coroutine below loads
			// MaceBreakIntoRubiesSound into rubiesSound.
			maceSound = (GameObject)Resources.Load ("Prefabs/SoundPrefabs/MacePunchSound");		
		}
		Instantiate (maceSound, new Vector3 (0,0,0), Quaternion.identity);
	}


	private IEnumerator PlayMaceRubiesSoundAfterDelay (float delay)
	{
		// simply wait for the delay (in seconds)
		yield return new WaitForSeconds (delay);

		if (rubiesSound == null) {
			// rubiesSound is a different cache from rubySound further down, which holds RubySound.
			// Keep the two apart when editing either one.
			rubiesSound = (GameObject)Resources.Load ("Prefabs/SoundPrefabs/MaceBreakIntoRubiesSound");		
		}
		Instantiate (rubiesSound, new Vector3 (0,0,0), Quaternion.identity);
	}


	private IEnumerator PlayLockSoundCoroutine(float delay)
	{
		// simply wait for the delay (in seconds)
		yield return new WaitForSeconds (delay);

		if (lockSound == null) {
			// Lock, teleport and the coroutines after them differ only in their field and path. A
			// new sound needs its own field, public method and coroutine, set up in the same way.
			lockSound = (GameObject)Resources.Load ("Prefabs/SoundPrefabs/LockSound");	
		}
		Instantiate (lockSound, new Vector3 (0,0,0), Quaternion.identity);
	}


	private IEnumerator PlayTeleportSoundCoroutine(float delay)
	{
		// simply wait for the delay (in seconds)
		yield return new WaitForSeconds (delay);

		if (teleportSound == null) {
			teleportSound = (GameObject)Resources.Load ("Prefabs/SoundPrefabs/TeleportSound");		
		}
		Instantiate (teleportSound, new Vector3 (0,0,0), Quaternion.identity);
	}


	private IEnumerator PlayClashSoundCoroutine(float delay)
	{
		// simply wait for the delay (in seconds)
		yield return new WaitForSeconds (delay);

		if (clashSound == null) {
			clashSound = (GameObject)Resources.Load ("Prefabs/SoundPrefabs/ClashSound");		
		}
		Instantiate (clashSound, new Vector3 (0,0,0), Quaternion.identity);
	}


	private IEnumerator PlayCoinSoundCoroutine(float delay)
	{
		// simply wait for the delay (in seconds)
		yield return new WaitForSeconds (delay);

		if (coinSound == null) {
			coinSound = (GameObject)Resources.Load ("Prefabs/SoundPrefabs/CoinSound");		
		}
		Instantiate (coinSound, new Vector3 (0,0,0), Quaternion.identity);
	}


	private IEnumerator PlayRubySoundCoroutine(float delay)
	{
		// simply wait for the delay (in seconds)
		yield return new WaitForSeconds (delay);

		if (rubySound == null) {
			// RubySound goes into rubySound, not into the rubiesSound cache used by the mace.
			rubySound = (GameObject)Resources.Load ("Prefabs/SoundPrefabs/RubySound");		
		}
		Instantiate (rubySound, new Vector3 (0,0,0), Quaternion.identity);
	}


	private IEnumerator PlaySapphireSoundCoroutine(float delay)
	{
		// simply wait for the delay (in seconds)
		yield return new WaitForSeconds (delay);

		if (sapphireSound == null) {
			sapphireSound = (GameObject)Resources.Load ("Prefabs/SoundPrefabs/SapphireSound");		
		}
		Instantiate (sapphireSound, new Vector3 (0,0,0), Quaternion.identity);
	}


	private IEnumerator PlayPotionBadSoundCoroutine(float delay)
	{
		// simply wait for the delay (in seconds)
		yield return new WaitForSeconds (delay);

		if (potionBadSound == null) {
			// A bad potion and a good potion each have their own prefab and cache, so one can play
			// without the other being loaded.
			potionBadSound = (GameObject)Resources.Load ("Prefabs/SoundPrefabs/PotionBadSound");	
		}
		Instantiate (potionBadSound, new Vector3 (0,0,0), Quaternion.identity);
	}


	private IEnumerator PlayPotionGoodSoundCoroutine(float delay)
	{
		// simply wait for the delay (in seconds)
		yield return new WaitForSeconds (delay);

		if (potionGoodSound == null) {
			potionGoodSound = (GameObject)Resources.Load ("Prefabs/SoundPrefabs/PotionGoodSound");		
		}
		Instantiate (potionGoodSound, new Vector3 (0,0,0), Quaternion.identity);
	}


	private IEnumerator PlayPowerSoundCoroutine(float delay)
	{
		// simply wait for the delay (in seconds)
		yield return new WaitForSeconds (delay);

		if (powerSound == null) {
			powerSound = (GameObject)Resources.Load ("Prefabs/SoundPrefabs/PowerSound");		
		}
		Instantiate (powerSound, new Vector3 (0,0,0), Quaternion.identity);
	}


	private IEnumerator PlayWrongMoveSoundCoroutine(float delay)
	{
		// simply wait for the delay (in seconds)
		yield return new WaitForSeconds (delay);

		if (wrongMoveSound == null) {
			wrongMoveSound = (GameObject)Resources.Load ("Prefabs/SoundPrefabs/WrongMoveSound");		
		}
		// Instantiate makes a new copy and leaves the cached prefab untouched, so every call
		// spawns a fresh copy of the same asset.
		Instantiate (wrongMoveSound, new Vector3 (0,0,0), Quaternion.identity);
	}
}
