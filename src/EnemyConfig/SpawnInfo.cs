/*
 * Holds one spawn entry: whether to spawn, a name, a formation, delay values and a powerup flag.
 */
using UnityEngine;

namespace EnemyConfig {
	public struct SpawnInfo{
		public bool spawn;
		public string name;
		public State.FormationBase formation;
		public int delay;
		public int delayMin;
		public int delayMax;
		public bool havePowerup;
		
	}
}
