/*
 * Tracks, for each of four ball slots, a fixed x position and whether a ball rests there. A
 * colliding ball clone marks its own slot occupied by its index, and setAtStartFalse clears a
 * slot.
 */
using UnityEngine;

public class StartPosition : MonoBehaviour
{
	public float[] ballPositions;
	public bool[] ballatStart;
	float swapFactor=1.152086f;
	// Use this for initialization
	void Start ()
	{
		ballPositions[0]=-3.519552f;
		ballPositions[1]=-1.100624f;
		ballPositions[2]=1.202969f;
		ballPositions[3]=3.507142f;
		ballatStart[0]=ballatStart[1]=ballatStart[2]=ballatStart[3]=true;
	}
	void OnCollisionEnter(Collision collision){
		if(collision.gameObject.name == "ball(Clone)"){
			ballatStart[((TouchMonitor)collision.gameObject.GetComponent(typeof(TouchMonitor))).myPosition]=true;
		}
	}
	public void setAtStartFalse(int pos){
		ballatStart[pos]=false;

	}
	
}
