/*
 * Lazily loads and caches effect prefabs, tutorial arrows, portal objects, card sprites and
 * materials from Resources folders. Each getter checks its own field and calls Resources.Load with
 * a fixed path only while that field is null. It then stores the result and returns it. A
 * successfully loaded asset is therefore read once, and every caller receives the same shared
 * reference. The getters are independent of one another and need no call order.
 */
using UnityEngine;

public class PrefabAndTextureHolder : SingletonMono<PrefabAndTextureHolder> {
    /// <summary>
    /// Cache slots, one per asset. Null means not loaded yet, or that the last load found nothing;
    /// either way the next getter call tries Resources.Load again.
    /// </summary>
    Material standardMaterial;
    Material lightningHitMaterial;
    Material spiderMaterial;
    Sprite webSprite;
    Sprite eyeSprite;
    Sprite eyesSprite;
    Sprite goodChest;
    Sprite rareChest;
    Sprite badChestSprite;
    GameObject portalBlackObject;
    GameObject portalObject;
    GameObject portalMessageObject;
    GameObject upTutorialArrow;
    GameObject rightTutorialArrow;
    GameObject downTutorialArrow;
    GameObject leftTutorialArrow;
    GameObject suckingBloodEffect;
    GameObject goblinStealingEffect;
    GameObject healingConstantEffect;
    GameObject poisonConstantEffect;
    GameObject fireConstantEffect;
    GameObject bombExplosion;
    GameObject zombieExplosion;
    GameObject goodBombExplosion;
    GameObject posionBombExplosion;
    GameObject dynamiteExplosion;
    GameObject oreExplosion;
    GameObject oreBExplosion;
    GameObject fireExplosion;
    GameObject fireImplosion;
    GameObject poisonImplosion;
    GameObject iceImplosion;
    GameObject healing;
    GameObject posion;
    GameObject fireFromWand;
    GameObject iceFromWand;
    GameObject fireEffect;
    GameObject poisonFromWand;
    GameObject fireFromTrap;
    GameObject healingShooting;
    GameObject cactusSpike;
    GameObject arrowHit;
    GameObject arrowTrail;
    GameObject bombTrail;
    GameObject dynamiteTrail;
    GameObject iceExplosion;
    GameObject posionExplosion;
    GameObject phoenixFire;
    GameObject slashSheetPrefab;
    GameObject swordSparks;
    GameObject maceEffect;
    GameObject maceRedParticles;
    GameObject waterFromWand;
    GameObject waterExplosion;
    GameObject waterFireOff;
    GameObject fireShield;
    GameObject poisonShield;
    GameObject bombShield;
    GameObject damageFromShield;
    GameObject lightningPrefab;

    /// <summary>
    /// Setting these fields to null puts each listed getter in its not-loaded state, so its first
    /// call performs the Resources.Load.
    /// </summary>
    void Awake() {
        standardMaterial = null;
        lightningHitMaterial = null;
        webSprite = null;
        portalObject = null;
        spiderMaterial = null;
        eyeSprite = null;
        eyesSprite = null;
        goodChest = null;
        rareChest = null;
        badChestSprite = null;
        portalBlackObject = null;
        portalMessageObject = null;
        upTutorialArrow = null;
        rightTutorialArrow = null;
        downTutorialArrow = null;
        leftTutorialArrow = null;
        suckingBloodEffect = null;
        goblinStealingEffect = null;
        healingConstantEffect = null;
        poisonConstantEffect = null;
        fireConstantEffect = null;
        bombExplosion = null;
        zombieExplosion = null;
        goodBombExplosion = null;
        posionBombExplosion = null;
        dynamiteExplosion = null;
        oreExplosion = null;
        oreBExplosion = null;
        fireExplosion = null;
        fireImplosion = null;
        poisonImplosion = null;
        iceImplosion = null;
        healing = null;
        posion = null;
        fireFromWand = null;
        iceFromWand = null;
        poisonFromWand = null;
        waterFromWand = null;
        fireFromTrap = null;
        healingShooting = null;
        arrowHit = null;
        arrowTrail = null;
        bombTrail = null;
        dynamiteTrail = null;
        cactusSpike = null;
        iceExplosion = null;
        waterExplosion = null;
        fireEffect = null;
        posionExplosion = null;
        phoenixFire = null;
        slashSheetPrefab = null;
        swordSparks = null;
        maceEffect = null;
        maceRedParticles = null;
        fireShield = null;
        poisonShield = null;
        bombShield = null;
        damageFromShield = null;
        lightningPrefab = null;
    }

    /// <summary>
    /// All the getters work this way. The path is relative to a Resources folder and has no file
    /// extension. If nothing is found there, Resources.Load returns null, the field stays null, and
    /// each later call retries the load and returns null again. Unity's == also treats a destroyed
    /// object as null, so such an object would be loaded again.
    /// </summary>
    public GameObject GetLightningPrefab() {
        if(lightningPrefab == null) {
            // The untyped Resources.Load returns whatever asset sits at the path as an Object.
            // This explicit cast throws InvalidCastException if that asset is not a GameObject.
            lightningPrefab = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Lightning/LightningPrefab");
        }
        // This is the prefab asset itself, not a scene instance, and it is the same reference on
        // every call. Callers must instantiate it to place it in a scene, and edits to the
        // returned object are seen by every other caller.
        return lightningPrefab;
    }

    /// <summary>
    /// Loaded directly from the EffectPrefabs folder rather than a subfolder. A second call returns
    /// the cached reference without touching Resources.
    /// </summary>
    public GameObject GetDamageFromShield() {
        if(damageFromShield == null) {
            damageFromShield = (GameObject) Resources.Load("Prefabs/EffectPrefabs/DamageFromShield");
        }
        return damageFromShield;
    }

    /// <summary>
    /// The three shield getters read sibling prefabs from the same Powers/Shields folder. Each is
    /// cached separately, so loading one shield does not load the others.
    /// </summary>
    public GameObject GetBombShield() {
        if(bombShield == null) {
            bombShield = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Powers/Shields/BombShieldPrefab");
        }
        return bombShield;
    }

    public GameObject GetPoisonShield() {
        if(poisonShield == null) {
            poisonShield = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Powers/Shields/PoisonShieldPrefab");
        }
        return poisonShield;
    }

    public GameObject GetFireShield() {
        if(fireShield == null) {
            fireShield = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Powers/Shields/FireShieldPrefab");
        }
        return fireShield;
    }

    public GameObject GetmaceParticles() {
        if(maceRedParticles == null) {
            maceRedParticles = (GameObject) Resources.Load("Prefabs/EffectPrefabs/MaceRedParticles");
        }
        return maceRedParticles;
    }

    public GameObject GetMaceEffect() {
        if(maceEffect == null) {
            maceEffect = (GameObject) Resources.Load("Prefabs/EffectPrefabs/MaceWhiteParticles");
        }
        return maceEffect;
    }

    public GameObject GetSwordSparks() {
        if(swordSparks == null) {
            swordSparks = (GameObject) Resources.Load("Prefabs/EffectPrefabs/SwordSparks");
        }
        return swordSparks;
    }

    /// <summary>
    /// Unlike the effect prefabs, this one lives directly under Prefabs, not under EffectPrefabs.
    /// </summary>
    public GameObject GetSlashSheet() {
        if(slashSheetPrefab == null) {
            slashSheetPrefab = (GameObject) Resources.Load("Prefabs/SlashSheetAnimationPrefab");
        }
        return slashSheetPrefab;
    }

    public GameObject GetPhoenixFire() {
        if(phoenixFire == null) {
            phoenixFire = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Fire/PhoenixFire");
        }
        return phoenixFire;
    }

    /// <summary>
    /// Water assets come from the Water subfolder. This getter and the water wand and water
    /// explosion getters each keep their own cache field.
    /// </summary>
    public GameObject GetWaterFireOff() {
        if(waterFireOff == null) {
            waterFireOff = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Water/WaterFireOff");
        }
        return waterFireOff;
    }

    public GameObject GetpoisonExplosion() {
        if(posionExplosion == null) {
            posionExplosion = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Poison/PoisonExplosion");
        }
        return posionExplosion;
    }

    public GameObject GetWaterExplosion() {
        if(waterExplosion == null) {
            waterExplosion = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Water/WaterExplosion");
        }
        return waterExplosion;
    }

    public GameObject GetIceExplosion() {
        if(iceExplosion == null) {
            iceExplosion = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Ice/IceExplosion");
        }
        return iceExplosion;
    }

    public GameObject GetArrowHit() {
        if(arrowHit == null) {
            arrowHit = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Arrow/ArrowHit");
        }
        return arrowHit;
    }

    /// <summary>
    /// All three trail getters read from the Arrow subfolder, including the bomb and dynamite
    /// trails. Moving those prefabs out of that folder would make these getters return null.
    /// </summary>
    public GameObject GetArrowTrail() {
        if(arrowTrail == null) {
            arrowTrail = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Arrow/ArrowTrailEffect");
        }
        return arrowTrail;
    }

    public GameObject GetBombTrail() {
        if(bombTrail == null) {
            bombTrail = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Arrow/BombTrailEffect");
        }
        return bombTrail;
    }

    public GameObject GetDynamiteTrail() {
        if(dynamiteTrail == null) {
            dynamiteTrail = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Arrow/DynamiteTrailEffect");
        }
        return dynamiteTrail;
    }

    public GameObject GetCactusSpike() {
        if(cactusSpike == null) {
            cactusSpike = (GameObject) Resources.Load("Prefabs/EffectPrefabs/CactusSpike/CactusSpike");
        }
        return cactusSpike;
    }

    public GameObject GetHealingShooting() {
        if(healingShooting == null) {
            healingShooting = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Healing/HealingShooting");
        }
        return healingShooting;
    }

    public GameObject GetFireFromrap() {
        if(fireFromTrap == null) {
            fireFromTrap = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Fire/FireFromTrap");
        }
        return fireFromTrap;
    }

    public GameObject GetWaterFromWand() {
        if(waterFromWand == null) {
            waterFromWand = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Water/WaterFromWand");
        }
        return waterFromWand;
    }

    public GameObject GetPoisonFromWand() {
        if(poisonFromWand == null) {
            poisonFromWand = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Poison/PoisonFromWand");
        }
        return poisonFromWand;
    }

    public GameObject GeticeFromWand() {
        if(iceFromWand == null) {
            iceFromWand = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Ice/IceFromWand");
        }
        return iceFromWand;
    }

    public GameObject GetFireFromWand() {
        if(fireFromWand == null) {
            fireFromWand = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Fire/FireFromWand");
        }
        return fireFromWand;
    }

    public GameObject GetFireEffect() {
        if(fireEffect == null) {
            fireEffect = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Fire/FireEffect");
        }
        return fireEffect;
    }

    /// <summary>
    /// The other poison getters read from inside EffectPrefabs/Poison, but this one loads an asset
    /// named Poison directly under EffectPrefabs.
    /// </summary>
    public GameObject GetPoisonEffect() {
        if(posion == null) {
            posion = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Poison");
        }
        return posion;
    }

    public GameObject GetHealingEffect() {
        if(healing == null) {
            healing = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Healing/Healing");
        }
        return healing;
    }

    public GameObject GetIceImplosion() {
        if(iceImplosion == null) {
            iceImplosion = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Ice/IceImplosion");
        }
        return iceImplosion;
    }

    public GameObject GetPoisonImplosion() {
        if(poisonImplosion == null) {
            poisonImplosion = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Poison/PoisonImplosion");
        }
        return poisonImplosion;
    }

    public GameObject GetFireImplosion() {
        if(fireImplosion == null) {
            fireImplosion = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Fire/FireImplosion");
        }
        return fireImplosion;
    }

    public GameObject GetFireExplosion() {
        if(fireExplosion == null) {
            fireExplosion = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Fire/FireExplosion");
        }
        return fireExplosion;
    }

    public GameObject GetOreExplosion() {
        if(oreExplosion == null) {
            oreExplosion = (GameObject) Resources.Load("Prefabs/EffectPrefabs/OreExplosion");
        }
        return oreExplosion;
    }

    /// <summary>
    /// Reads the same MaceRedParticles path as GetmaceParticles but caches it in its own field, so
    /// a change to that prefab shows up in both effects.
    /// </summary>
    public GameObject GetOreBExplosion() {
        if(oreBExplosion == null) {
            oreBExplosion = (GameObject) Resources.Load("Prefabs/EffectPrefabs/MaceRedParticles");
        }
        return oreBExplosion;
    }

    public GameObject GetDynamiteExplosion() {
        if(dynamiteExplosion == null) {
            dynamiteExplosion = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Bombs/DynamiteExplosion");
        }
        return dynamiteExplosion;
    }

    public GameObject GetZombieExplosion() {
        if(zombieExplosion == null) {
            zombieExplosion = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Bombs/ZombieExplosion");
        }
        return zombieExplosion;
    }

    public GameObject GetPosionBombExplosion() {
        if(posionBombExplosion == null) {
            posionBombExplosion = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Bombs/PoisonBombExplosion");
        }
        return posionBombExplosion;
    }

    public GameObject GetGoodBombExplosion() {
        if(goodBombExplosion == null) {
            goodBombExplosion = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Bombs/GoodBombExplosion");
        }
        return goodBombExplosion;
    }

    /// <summary>
    /// The bomb explosion getters share the Bombs subfolder. Each returns its own prefab and caches
    /// independently, so a missing file affects only its own getter.
    /// </summary>
    public GameObject GetBombExplosion() {
        if(bombExplosion == null) {
            bombExplosion = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Bombs/BombExplosion");
        }
        return bombExplosion;
    }

    public GameObject GetFireConstantEffect() {
        if(fireConstantEffect == null) {
            fireConstantEffect = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Fire/FireConstant");
        }
        return fireConstantEffect;
    }

    /// <summary>
    /// PoisonConstant sits directly under EffectPrefabs, while the fire and healing constant
    /// effects sit in their Fire and Healing subfolders.
    /// </summary>
    public GameObject GetPoisonConstantEffect() {
        if(poisonConstantEffect == null) {
            poisonConstantEffect = (GameObject) Resources.Load("Prefabs/EffectPrefabs/PoisonConstant");
        }
        return poisonConstantEffect;
    }

    public GameObject GetHealingConstantEffect() {
        if(healingConstantEffect == null) {
            healingConstantEffect = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Healing/HealingConstant");
        }
        return healingConstantEffect;
    }

    public GameObject GetGoblinStealingEffect() {
        if(goblinStealingEffect == null) {
            goblinStealingEffect = (GameObject) Resources.Load("Prefabs/EffectPrefabs/GoblinStealing");
        }
        return goblinStealingEffect;
    }

    public GameObject GetBloodSuckingEffect() {
        if(suckingBloodEffect == null) {
            suckingBloodEffect = (GameObject) Resources.Load("Prefabs/EffectPrefabs/Healing/SuckingBlood");
        }
        return suckingBloodEffect;
    }

    /// <summary>
    /// The four tutorial arrows are separate prefabs, one per direction, under
    /// Prefabs/TutorialArrows. Asking for one direction leaves the other three unloaded.
    /// </summary>
    public GameObject GetLeftTutorialArrow() {
        if(leftTutorialArrow == null) {
            leftTutorialArrow = (GameObject) Resources.Load("Prefabs/TutorialArrows/LeftTutorialArrow");
        }
        return leftTutorialArrow;
    }

    public GameObject GetDowntTutorialArrow() {
        if(downTutorialArrow == null) {
            downTutorialArrow = (GameObject) Resources.Load("Prefabs/TutorialArrows/DownTutorialArrow");
        }
        return downTutorialArrow;
    }

    public GameObject GetRightTutorialArrow() {
        if(rightTutorialArrow == null) {
            rightTutorialArrow = (GameObject) Resources.Load("Prefabs/TutorialArrows/RightTutorialArrow");
        }
        return rightTutorialArrow;
    }

    public GameObject GetUpTutorialArrow() {
        if(upTutorialArrow == null) {
            upTutorialArrow = (GameObject) Resources.Load("Prefabs/TutorialArrows/UpTutorialArrow");
        }
        return upTutorialArrow;
    }

    /// <summary>
    /// The portal message and black texture prefabs come from Prefabs/Portal, while GetPortalObject
    /// reads its portal from EffectPrefabs.
    /// </summary>
    public GameObject GetPortalMessageObject() {
        if(portalMessageObject == null) {
            portalMessageObject = (GameObject) Resources.Load("Prefabs/Portal/PortalRoomMessage");
        }
        return portalMessageObject;
    }

    public GameObject GetPortalBlackObject() {
        if(portalBlackObject == null) {
            portalBlackObject = (GameObject) Resources.Load("Prefabs/Portal/PortalBlackTexturePrefab");
        }
        return portalBlackObject;
    }

    /// <summary>
    /// The sprite getters use the generic Resources.Load&lt;Sprite&gt;, which asks only for a
    /// Sprite at the path. If none of that type is found, the result is null and the next call
    /// tries again, whereas the cast used for prefabs would throw on a wrong type.
    /// </summary>
    public Sprite GetBadChestSprite() {
        if(badChestSprite == null) {
            badChestSprite = Resources.Load<Sprite>("Textures/Cards/CHEST_BAD_OPENED");
        }
        return badChestSprite;
    }


    /// <summary>
    /// The good, rare and bad chest sprites are opened-chest card textures, each cached on its own.
    /// Each one is loaded the first time it is asked for.
    /// </summary>
    public Sprite GetGoodChestSprite() {
        if(goodChest == null) {
            goodChest = Resources.Load<Sprite>("Textures/Cards/CHEST_GOOD_OPENED");
        }
        return goodChest;
    }

    public Sprite GetRareChestSprite() {
        if(rareChest == null) {
            rareChest = Resources.Load<Sprite>("Textures/Cards/CHEST_RARE_OPENED");
        }
        return rareChest;
    }

    public Sprite GetEyesSprite() {
        if(eyesSprite == null) {
            eyesSprite = Resources.Load<Sprite>("Textures/Cards/EYE_BIG_EYES");
        }
        return eyesSprite;
    }

    public Sprite GetEyeSprite() {
        if(eyeSprite == null) {
            eyeSprite = Resources.Load<Sprite>("Textures/Cards/CTHULHU_EYE");
        }
        return eyeSprite;
    }

    /// <summary>
    /// Materials are shared assets, and this getter returns the same Material reference on every
    /// call. Changing its properties through this reference changes it for every holder of that
    /// reference.
    /// </summary>
    public Material GetStandardMaterial() {
        if(standardMaterial == null) {
            standardMaterial = Resources.Load<Material>("Materials/SpriteDiffuse");
        }
        return standardMaterial;
    }

    public Material GetLightningHitMaterial() {
        if(lightningHitMaterial == null) {
            lightningHitMaterial = Resources.Load<Material>("Materials/LightningHitMaterial");
        }
        return lightningHitMaterial;
    }

    public Sprite GetWebSprite() {
        if(webSprite == null) {
            webSprite = Resources.Load<Sprite>("Textures/Cards/Enemy_spider_web");
        }
        return webSprite;
    }

    /// <summary>
    /// This is the only GameObject getter that uses the generic Resources.Load&lt;GameObject&gt;
    /// instead of a cast. A non-GameObject asset at this path therefore yields null rather than an
    /// exception.
    /// </summary>
    public GameObject GetPortalObject() {
        if(portalObject == null) {
            portalObject = Resources.Load<GameObject>("Prefabs/EffectPrefabs/Portal");
        }
        return portalObject;
    }

    /// <summary>
    /// Like the other material getters, returns the cached Material, so all callers share one
    /// object.
    /// </summary>
    public Material GetSpiderMaterial() {
        if(spiderMaterial == null) {
            spiderMaterial = Resources.Load<Material>("Materials/Spider");
        }
        return spiderMaterial;
    }
}
