/*
 * Serializable container for two float arrays, enemy_position and addcall_position.
 */
using UnityEngine;

[System.Serializable]
public class CallArray {
	
	#region PUBLIC  Variables	
    //Positions
    public float[] enemy_position;	
    public float[] addcall_position;
	#endregion

}
