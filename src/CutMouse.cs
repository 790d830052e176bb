/*
 * Lets the player cut chains by dragging with the left mouse button. Each frame the segment from
 * the previous to the current mouse world position is raycast, and any collider hit goes to
 * Chain.CutMe, which acts only on link objects. Link reports its own destruction to the Chain that
 * made it.
 */
using System;
using UnityEngine;
public class Link : MonoBehaviour
{
	public Action<GameObject> removeMeFromList;

	public void OnDestroy()
	{
		if (removeMeFromList != null) 
		{
			removeMeFromList(this.gameObject);
		}
	}
}
public class CutMouse : MonoBehaviour {
	
	bool cutOn = false;
	Vector3 oldMouse;
	Vector3 currentMouse;
	LineRenderer line;
	
	// Use this for initialization
	void Start () {
		line = GetComponent<LineRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetMouseButtonDown(0))
		{
			cutOn = true;
			
			Vector2 mpos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			oldMouse = new Vector3(mpos.x, mpos.y, 0);	
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			cutOn = false;
		}
		
		if(cutOn)
		{
			Vector2 mpos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			currentMouse = new Vector3(mpos.x, mpos.y, 0);
			
			Ray2D ray = new Ray2D(oldMouse, currentMouse - oldMouse);
			RaycastHit2D hit = Physics2D.Raycast(ray.origin,
			                                     ray.direction,
			                                     (currentMouse - oldMouse).magnitude);
			
			if(hit.collider != null)
			{
				Chain.CutMe(hit.collider.gameObject);
			}
		}
		
		line.SetPosition(0,currentMouse);
		line.SetPosition(1,oldMouse);
		// Moving the start point forward each frame makes each raycast cover only the latest part
		// of the stroke.
		oldMouse = currentMouse;
	}
}
