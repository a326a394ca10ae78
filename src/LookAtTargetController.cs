/*
 * Keeps this object facing a car from the ScriptManager's Cars list. It starts with the first car,
 * and every frame switches to any car closer than 10 units; the last one in range wins.
 */
using UnityEngine;

public class LookAtTargetController : MonoBehaviour {

	public Transform Target;
	public GameObject Manager;
	// Use this for initialization
	void Start () {
		
	
		Target = Manager.GetComponent<ScriptManager> ().Cars [0].transform;
	}
	// Update is called once per frame
	void Update () {

		FindTarget ();
		if (Target != null) {

			if (smooth)
			{
				// Look at and dampen the rotation
				Quaternion rotation = Quaternion.LookRotation(Target.position - transform.position);
				// Slerp fraction is deltaTime times damping, e.g. 6 at 60 fps turns a tenth of the
				// remaining angle each frame.
				transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
			}
			else
			{
				transform.LookAt(Target);
			}
		}
	}

	void FindTarget()
	{
		for(int i = 0; i < Manager.GetComponent<ScriptManager>().Cars.Count ; i++)
		{
			if (Vector3.Distance (transform.position,Manager.GetComponent<ScriptManager>().Cars[i].transform.position) < 10)
			{
				Target = Manager.GetComponent<ScriptManager>().Cars[i].transform;
			}
		}
	}

	public bool smooth = true;
	public float damping = 6.0f;
}
