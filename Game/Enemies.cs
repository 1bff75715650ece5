/// <summary>
/// Enumerates enemy kinds, environment graphic modes and pattern kinds as plain enums. Member order
/// fixes each one's integer value, so inserting members shifts later values.
/// </summary>
public enum ENEMIES
{
	Boss_01,
	Enemi_Mosquito_Boss,
	Enemi_MosquitoA,
	Enemi_MosquitoB,
	Enemi_MosquitoC,
	Enemi_MosquitoD,
	Enemi_shoot,
	Enemi_shoot_granada,
    Enemy_DontMove,
	Enemy_MiniBoss01,
	Enemy_misil,
	Enemy_zombie,
	Enemy_zombieA,
	Enemy_zombieAA,
	Enemy_zombieAAA,
	Boss_02,
	Boss_03,
	Boss_04,
	Boss_05,
	Boss_06,
	BossMini_01,
	BossMini_02,
	BossMini_03,
	BossMini_04a,
	BossMini_04b,
	BossMini_04c,
	BossMini_04d,
	BossMini_05a,
	BossMini_05b
}



public enum GraphicEnviro
{
	Random,
	Fake,
	Force01,
	Force02
}

public enum PatternKind
{
	Random,
	Hueco,
	Torre,
	Enemy
}
