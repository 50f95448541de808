using UnityEngine;

/// <summary>
/// Effect ids. Each value is an index into ParticleManager._pool, so the prefabs in _pool must be
/// listed in this same order (the player's managers object fills _pool in this order). Values are
/// implicit integers in declaration order; inserting a name shifts every later one.
/// </summary>
public enum FXID {
	BOSSBULLET,
	BOSSCANNONPUFF,
	BURSTFLASH,
	BURSTGUST,
	BURSTPUFF,
	CASH_A,
	CASH_B,
	CASH_C,
	DEATHPUFF,
	ENERGYGATHER,
	FINAL_BOSS_BOOM,
	FIREFLY,
	GLASSA,
	GLASSB,
	GLASSC,
	GLASSFRAME,
	JUMPTRAIL,
	KILLERFLOOR,
	LOOSEFLOOR,
	MISTLEFTENGINE,
	MISTRIGHTENGINE,
	PSEEKER,
	SPARK3,
	VAPORBRICK,
	WALKDIRT,
	WALLGRIP,
	WARNINGFILTER,
	WARP,
	WORLD1PARTICLES,
	WORLD2DIRT
};
