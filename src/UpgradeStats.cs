/*
 * Turns upgrade levels into stat values. Each getter indexes its value array by a level. In
 * debugMode the level is the first true entry in the matching debug flag array, or 0 if none is
 * set. Otherwise it is the level stored in SceneShop.currentValue for that upgrade. A level past
 * the end of a value array throws.
 */
using UnityEngine;

public class UpgradeStats : MonoBehaviour {

	public bool debugMode = true;
	
	/// <summary>
	/// The speed.
	/// </summary>
	public float[] speed; 
	public float[] burst; 
	public float[] wallGrip; 
	public float[] hat; 
	public float[] jump; 
	public bool[] airDive; 

    public float[] thrustSpeed;
    public float[] wallComboSpeed;
	
	/// <summary>
	/// The debug speed.
	/// </summary>
	public bool[] debugSpeed;
	public bool[] debugBurst;
	public bool[] debugWall;
	public bool[] debugJump;
	public bool[] debugADive;
    /// <summary>
    /// Set from the shop in Start and, in debugMode, by each GetBurst call that finds a flag;
    /// GetThrustSpeed and GetWallComboSpeed follow it. With debugBurst {false, true}, GetBurst
    /// returns burst[1], and later thrust speed is thrustSpeed[1].
    /// </summary>
    public static int burstLevel;

    public void Start() {

        burstLevel = SceneShop.currentValue[(int)Upgrades.Burst];
    }
	
	public float GetSpeed(){
		if(debugMode){
			for(int i = 0; i < debugSpeed.Length; i++){
				if(debugSpeed[i]){
					return speed[i];
				}
			}
			return speed[0];
		}else{
			return speed[SceneShop.currentValue[(int)Upgrades.Speed]];
		}
	}
	
	public float GetBurst(){
		if(debugMode){
			for(int i = 0; i < debugBurst.Length; i++){
				if(debugBurst[i]){
                    burstLevel = i;
					return burst[i];
				}
			}
			return burst[0];
		}else{
			return burst[SceneShop.currentValue[(int)Upgrades.Burst]];
		}
	}

    //For animation purposes only
    public int GetBurstLevel() {
        if (debugMode) {
            return burstLevel;
        }
        else {
            return SceneShop.currentValue[(int)Upgrades.Burst];
        }
    }

    public float GetWallComboSpeed() {
        return wallComboSpeed[burstLevel];
    }
	
	public float GetWallGrip(){
		if(debugMode){
			for(int i = 0; i < debugWall.Length; i++){
				if(debugWall[i]){
					return wallGrip[i];
				}
			}
			return wallGrip[0];
		}else{
			return wallGrip[SceneShop.currentValue[(int)Upgrades.WallGrip]];
		}
	}
	
	/// <summary>
	/// Outside debugMode the shop level is not read and airDive[0] is returned.
	/// </summary>
	public bool GetAirDive(){
		if(debugMode){
			for(int i = 0; i < debugADive.Length; i++){
				if(debugADive[i]){
					return airDive[i];
				}
			}
			return airDive[0];
		}else{
			return airDive[0];
		}
	}
	
	public float GetJump(){
		if(debugMode){
			for(int i = 0; i < debugJump.Length; i++){
				if(debugJump[i]){
					return jump[i];
				}
			}
			return jump[0];
		}else{
			return jump[SceneShop.currentValue[(int)Upgrades.Jump]];
		}
	}

    public float GetThrustSpeed() {
        return thrustSpeed[burstLevel];
    }

}
