/*
 * Kinds of enemy sent with LaserAttack's kill event and scored by ScoreSystem.
 */
using UnityEngine;

public enum EnemyTypes {
	UFO,
	Alien1,
	Alien2
}
