/*
 * Makes this object track the height of follow_obj on each physics step. In normal mode y becomes
 * the target's y plus objectOffset. OnlyUp leaves y alone when it is already higher, and with
 * Dauerhaft off the value is rounded, so 3.4 + 2 gives 5. CamMode instead copies the target's x,
 * places y one unit above it and fixes z at -10.
 */
using UnityEngine;

public class Follow : MonoBehaviour {
	//manages camera following
    public GameObject follow_obj;
    public float objectOffset;
    public bool OnlyUp;
    public bool Dauerhaft = true;
    public bool CamMode;


    void FixedUpdate () {
        if(!CamMode) {
            if (OnlyUp) {
                if (transform.position.y > follow_obj.transform.position.y+ objectOffset) {
                    return;
                }
            }
            if(Dauerhaft)
             transform.position = new Vector3(transform.position.x, follow_obj.transform.position.y + objectOffset, transform.position.z);
            else
                transform.position = new Vector3(transform.position.x, Mathf.Round(follow_obj.transform.position.y + objectOffset), transform.position.z);
        } else {
            transform.position = new Vector3(follow_obj.transform.position.x , follow_obj.transform.position.y+1, -10);
        }
	}
}
