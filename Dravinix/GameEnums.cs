/*
 * Declares the game's global enums for tech parameters, technology and price kinds, terrain, text
 * case, tutorial hints and stages, unit kinds, weapon attributes and weapon kinds; they hold only
 * values, no logic.
 */
using UnityEngine;

public enum TechParaType {
	cannonDamage,
	missileDamage,
	missileLockRange,
	cannonRange,
	cannonSpeed,
	cannonCoolingTime,
	missileTraceAngle,
	reloadMissileTime,
	missileLockSpeed,
	motionConsumption,
	reducedDamage,
	armor,
	dfmMaxTraceTime,
	dfmMissileTraceAngle,
	planeSpeed,
	totalEnergy,
	criticalStrike,
	o_missileLockRange,
	o_missileTraceAngle,
	o_DZGR,
}

public enum TechnologPriceSys {
	T1,
	T2,
}

public enum TechnologyType {
	NONE,
	JPSH,
	DDSH,
	YYXT,
	JPZQ,
	DDZQ,
	KSDD,
	LDGR,
	JDJM,
	YSLD,
	DZGR,
	FGR,
	ARM,
	DFM,
	SPD,
	ENEG,
	CRI,
}

/// <summary>
/// Numbering starts at 1, so a default (zero) TerrainCloudAttr matches no named member.
/// </summary>
public enum TerrainCloudAttr {
	positionAttr = 1,
	scaleAttr = 2,
	colorAttr = 3,
}

public enum TerrainNames {
	HD,
	HM,
	HL,
	XS,
	HG,
	HY,
}

public enum TextCase {
	None,
	UpperCase,
	LowerCase,
	TitleCase,
}

public enum TutorialHint {
	welcomeFight,
	calibrateStart,
	calibrateCompleted,
	leftTilt,
	rightTilt,
	tiltCompleted,
	fireMissile,
	fireCannon,
	rollIntro,
	leftRoll,
	rightRoll,
	rollCompleted,
	findEnemy,
	followRadar,
	enemyKilled,
	fightCompleted,
	welcomeHangar,
	thankPurchase,
	useNewPlaneToFight,
	changeName,
	rentSeniorWeapon,
	rentCompleted,
	rentNoAmountLimit,
	crystalIntro,
	unlockEquipCreate,
	crystalPresent,
	engineCreated,
}

/// <summary>
/// Values are explicit and Rename jumps to 99, so the stages are not a contiguous range; casting 4
/// yields no named member.
/// </summary>
public enum TutorialStage {
	LearnFight = 0,
	BuyPlane = 1,
	BuyMissile = 2,
	BuyEngine = 3,
	Rename = 99,
}

public enum UnitType {
	PlayerPlane,
	RemotePlayerPlane,
	AIPlane,
	AIGround,
}

public enum WeaponEffectAttr {
	missileDamage,
	missileTraceAngle,
	missileLockRange,
	cannonDamage,
	cannonPrecision,
	cannonOverheatThreshold,
	missileBurnDamage,
	cannonPierceDamage,
	speed,
}

public enum WeaponType {
	Cannon,
	Missile,
	MissileGr,
	/// <summary>
	/// Null is an ordinary member with value 3, not a null reference, and default(WeaponType) is
	/// Cannon.
	/// </summary>
	Null,
}
