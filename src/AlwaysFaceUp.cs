using UnityEngine;

/// <summary>
/// Keeps the object upright while keeping its facing as close to before as it can.
/// </summary>
public class AlwaysFaceUp : MonoBehaviour {

	public Transform thisTransform;

	// Use this for initialization
	public void Start () {
		thisTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(thisTransform.up != Vector3.up){
			// Setting up changes forward, so forward is saved first, levelled and restored afterwards.
			Vector3 tempForward = thisTransform.forward;
			tempForward.y = 0;
			thisTransform.up = Vector3.up;
			thisTransform.forward = tempForward;
		}
	}
}
