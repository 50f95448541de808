using UnityEngine;

/// <summary>
/// Which player effect a PPlayerRun drives; set in the inspector.
/// </summary>
public enum ParticleType
{
	Run,
	Wall,
	Burst,
	Jump,
	Death
};
