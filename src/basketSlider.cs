using UnityEngine;

public class basketSlider : MonoBehaviour
{
	float moveFactor=0.2f;
	int dir=1;
	
	// Update is called once per frame
	void Update ()
	{
		// Reverses at either x bound; the speed is 0.2 units per second scaled by frame time.
		if (transform.position.x <= -1.177667f) //Back and Forth wall positions
			dir *= -1; 
		if (transform.position.x >= -6.450397f)
			dir *= -1; 


		var x = transform.position.x+(dir*moveFactor* Time.deltaTime); 
		transform.position = new Vector3(x, transform.position.y, transform.position.z); 
	}
	
}
