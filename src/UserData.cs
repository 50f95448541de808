/*
 * Holds a user's saved state in one serializable struct of positions, money, progress, audio and
 * shop settings.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

public class UserData {


	[System.Serializable]
	
	public struct DemoData {
	
		public List<List<List<Vector3>>> posList;
		public double money;
		public int world ;
		public int level;
		public float volume;
		public bool mute;
		public int shopSpeed;
		public int shopBurst;
		public int shopBurstSpeed;
		public int shopWallGrip;
		public int shopJump;
		public bool joyInput;
		
	}
	
	/// <summary>
	/// A struct: edit fields through _iUser itself, since a local copy's changes stay in the copy.
	/// </summary>
	public DemoData _iUser ;
	}
