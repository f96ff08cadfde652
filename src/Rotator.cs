/*
 * Sets one Euler angle of this object's world rotation at a time, keeping the other two from the
 * current eulerAngles, and works through the transform cached in Awake.
 */
using UnityEngine;

public class Rotator : MonoBehaviour {

    private Transform myTransform;

	// Use this for initialization
	void Awake ()
    {
        myTransform = this.transform;
	}
	
	public void RotationX(float x)
    {
        // A call made before Awake finds no cached transform and does nothing.
        if (myTransform != null)
            myTransform.rotation = Quaternion.Euler(new Vector3(x, myTransform.eulerAngles.y, myTransform.eulerAngles.z));
    }
    public void RotationY(float y)
    {
        if (myTransform != null)
            myTransform.rotation = Quaternion.Euler(new Vector3(myTransform.eulerAngles.x, y, myTransform.eulerAngles.z));
    }
    public void RotationZ(float z)
    {
        if (myTransform != null)
            myTransform.rotation = Quaternion.Euler(new Vector3(myTransform.eulerAngles.x, myTransform.eulerAngles.y, z));
    }
}
