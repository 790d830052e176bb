using UnityEngine;

/// <summary>
/// Per-link cache of sizes, physics components and neighbour prefab ids. The prefab ids start at -1
/// until they are assigned.
/// </summary>
[System.Serializable]
public class LinkInfo
{
	public GameObject obj;
	public float width;
	public float widthHalf;
	public float widthScaled;
	public float widthScaledHalf;
	
	public float leftBorder;
	public float rightBorder;
	
	public Rigidbody2D rb2D;
	public HingeJoint2D hingleJoint_1;
	public HingeJoint2D hingleJoint_2; //is null for the first and the last element

	public int prefabId = -1;
	public int prefabIdNext = -1;
	public int prefabIdPrev = -1;
	
	/// <summary>
	/// Scaled widths are recomputed from the unscaled width, so repeated calls never compound.
	/// Width 2 with sX 1.5 gives widthScaled 3 and widthScaledHalf 1.5.
	/// </summary>
	public void updateScaleAndScaleProps(float sX, float sY) {
		obj.transform.localScale = new Vector3(sX, sY, 1.0f);
		widthScaled = width * sX;
		widthScaledHalf = widthScaled / 2;
	}
		
	//connections
	public bool hingle1_IsActiveAndConnectedTo(Rigidbody2D rb2) {
		return hingleJoint_1.enabled && hingleJoint_1.connectedBody == rb2;
	}
	/// <summary>
	/// hingleJoint_2 can be null, so it is checked before its enabled flag and connected body are
	/// read.
	/// </summary>
	public bool hingle2_IsExistActiveAndConnectedTo(Rigidbody2D rb2) {
		return hingleJoint_2 != null && hingleJoint_2.enabled && hingleJoint_2.connectedBody == rb2;	
	}
}

[System.Serializable]
public class RigidBody2DSettings {
	public float linearDrag = 0.0f;
	public float mass = 1.0f;
	public float angularDrag = 0.05f;
	public float grav = 1.0f;
	public float breakDistance = 3.0f;
	/// <summary>
	/// Set on its own to the square of the default, 9. It does not follow later changes to
	/// breakDistance.
	/// </summary>
	public float breakDistanceSqrt = Mathf.Pow(3.0f,2f);
}

/// <summary>
/// Forwards coil speeds and snap-offs to the Chain given at construction.
/// </summary>
public class ChainController
 {
	private Chain chain;
	public ChainController(Chain chain) {
		this.chain = chain;
	}
	public float coilASpeed {
		get
        {
			return chain.coilASpeed;
        }
		set
        {
			chain.coilASpeed = value;
        }
	}
	public float coilBSpeed {
		set {
			chain.coilBSpeed = value;
        }
		get {
			return chain.coilBSpeed;
		}
	}
	public void snapOffA() {
		chain.snapOffA();
	}
	public void snapOffB() {
		chain.snapOffB();
	}

}
