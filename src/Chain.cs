/*
 * Builds and runs a chain of hinged 2D physics links between two objects, A and B. Start lays a
 * straight row of links. Each link is hinged to the one before it, the first to A, and the last is
 * also hinged to B. Update then adds or removes links at either end as the coil speeds build up,
 * and disables any joint stretched past the break distance. The links list stays ordered from A to
 * B. Each link's object carries a Link component whose destroy callback drops it from that list.
 */
using System.Collections.Generic;
using UnityEngine;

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
	/// <summary>
	/// In Chain this joint is filled only by joinToB, for the link tied to B. When chain pays out
	/// at B, it is destroyed and set to null on the old last link.
	/// </summary>
	public HingeJoint2D hingleJoint_2; //is null for the first and the last element

	public int prefabId = -1;
	public int prefabIdNext = -1;
	public int prefabIdPrev = -1;
	
	/// <summary>
	/// Scales the object on x and y and recomputes the scaled widths from the unscaled width. For
	/// example, width 0.5 and sX 2 give widthScaled 1 and widthScaledHalf 0.5.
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
	public bool hingle2_IsExistActiveAndConnectedTo(Rigidbody2D rb2) {
		// Checks for null first because only the link joined to B carries this joint.
		return hingleJoint_2 != null && hingleJoint_2.enabled && hingleJoint_2.connectedBody == rb2;	
	}
}

[System.Serializable]
public class RigidBody2DSettings {
	/// <summary>
	/// newLink copies these into each new link's Rigidbody2D, so later changes only affect links
	/// made afterwards.
	/// </summary>
	public float linearDrag = 0.0f;
	public float mass = 1.0f;
	public float angularDrag = 0.05f;
	public float grav = 1.0f;
	public float breakDistance = 3.0f;
	/// <summary>
	/// The square of the default break distance, 3 × 3 = 9.
	/// </summary>
	public float breakDistanceSqrt = Mathf.Pow(3.0f,2f);
}

/// <summary>
/// Forwards coil speeds and snap-off calls to the wrapped Chain without adding any behaviour.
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

/// <summary>
/// A row of links from A to B. A coil speed above 0 pays chain out at its end, below 0 winds it in,
/// in lengths of chain a second.
/// </summary>
public class Chain : MonoBehaviour {
	public GameObject A;
	public GameObject B;
	public float linkWidth = 0.5f;
	public float coilASpeed = 0.0f;
	public float coilBSpeed = 0.0f;
	public RigidBody2DSettings settings = new RigidBody2DSettings();
	public List<LinkInfo> links = new List<LinkInfo>();
	private float coiledA;
	private float coiledB;

	void Start () {
		Vector3 a = A.transform.position;
		Vector3 b = B.transform.position;
		// The link count is the A–B distance divided by linkWidth and rounded, so 3 units apart
		// with linkWidth 0.5 gives 6 links.
		int count = Mathf.RoundToInt((b - a).magnitude / linkWidth);
		for (int i = 0; i < count; i++) {
			// Each link is centred in its own slice of the segment. With 6 links the first sits
			// 1/12 of the way from A and the last at 11/12.
			LinkInfo link = newLink(a + (b - a) * ((i + 0.5f) / count));
			link.hingleJoint_1.connectedBody = i == 0 ? A.GetComponent<Rigidbody2D>() : links[i - 1].rb2D;
			links.Add(link);
		}
		joinToB(links[count - 1]);
	}

	void Update () {
		// Speed builds up as distance. With coilASpeed 1, linkWidth 0.5 and 0.02 s frames, a link
		// is added every 25 frames, and the remainder carries over to later frames.
		coiledA += coilASpeed * Time.deltaTime;
		for (; coiledA >= linkWidth; coiledA -= linkWidth) {
			// The new link appears at A and takes over A's hinge. The old first link is rehinged
			// onto it, and the new link goes to the front of the list.
			LinkInfo link = newLink(A.transform.position);
			link.hingleJoint_1.connectedBody = A.GetComponent<Rigidbody2D>();
			links[0].hingleJoint_1.connectedBody = link.rb2D;
			links.Insert(0, link);
		}
		for (; coiledA <= -linkWidth; coiledA += linkWidth) {
			if (links.Count > 1) {
				// The second link is rehinged to A before the first is destroyed. The list entry
				// is removed by the Link callback, not here. With one link left, whole lengths are
				// used up without removing anything.
				links[1].hingleJoint_1.connectedBody = A.GetComponent<Rigidbody2D>();
				Destroy(links[0].obj);
			}
		}
		coiledB += coilBSpeed * Time.deltaTime;
		for (; coiledB >= linkWidth; coiledB -= linkWidth) {
			// Paying out at B moves the B hinge: the old last link loses its second joint, and the
			// new link hinges to it and gets a fresh joint to B.
			LinkInfo last = links[links.Count - 1];
			LinkInfo link = newLink(B.transform.position);
			link.hingleJoint_1.connectedBody = last.rb2D;
			Destroy(last.hingleJoint_2);
			last.hingleJoint_2 = null;
			joinToB(link);
			links.Add(link);
		}
		for (; coiledB <= -linkWidth; coiledB += linkWidth) {
			if (links.Count > 1) {
				GameObject last = links[links.Count - 1].obj;
				// The next-to-last link is joined to B before the last link's object is destroyed.
				joinToB(links[links.Count - 2]);
				Destroy(last);
			}
		}
		// Every joint is checked each frame, including joints just added. A broken joint is only
		// disabled, so its link stays in the list.
		foreach (LinkInfo link in links) {
			breakIfFar(link.hingleJoint_1);
			breakIfFar(link.hingleJoint_2);
		}
	}

	LinkInfo newLink(Vector3 position) {
		LinkInfo link = new LinkInfo();
		link.obj = new GameObject("Link");
		link.obj.transform.position = position;
		link.rb2D = link.obj.AddComponent<Rigidbody2D>();
		link.rb2D.mass = settings.mass;
		link.rb2D.drag = settings.linearDrag;
		link.rb2D.angularDrag = settings.angularDrag;
		link.rb2D.gravityScale = settings.grav;
		link.obj.AddComponent<BoxCollider2D>().size = new Vector2(linkWidth, linkWidth);
		link.hingleJoint_1 = link.obj.AddComponent<HingeJoint2D>();
		// However this link's object is destroyed, the callback runs and removes every list entry
		// holding that object.
		link.obj.AddComponent<Link>().removeMeFromList = obj => links.RemoveAll(l => l.obj == obj);
		return link;
	}

	void joinToB(LinkInfo link) {
		link.hingleJoint_2 = link.obj.AddComponent<HingeJoint2D>();
		link.hingleJoint_2.connectedBody = B.GetComponent<Rigidbody2D>();
	}

	void breakIfFar(HingeJoint2D joint) {
		// With the default breakDistance of 3, a link more than 3 units from its connected body
		// comes loose. Nothing in Chain re-enables a joint.
		if (joint != null && (joint.transform.position - joint.connectedBody.transform.position).magnitude > settings.breakDistance) {
			joint.enabled = false;
		}
	}

	public void snapOffA() {
		foreach (LinkInfo link in links) {
			// Releases every link whose active first joint points at A.
			if (link.hingle1_IsActiveAndConnectedTo(A.GetComponent<Rigidbody2D>())) {
				link.hingleJoint_1.enabled = false;
			}
		}
	}

	public void snapOffB() {
		foreach (LinkInfo link in links) {
			if (link.hingle2_IsExistActiveAndConnectedTo(B.GetComponent<Rigidbody2D>())) {
				link.hingleJoint_2.enabled = false;
			}
		}
	}

	/// <summary>
	/// Parts the chain at a link: its joint to the link before is switched off. Anything else is left alone.
	/// </summary>
	public static void CutMe(GameObject obj) {
		if (obj.GetComponent<Link>() != null) {
			obj.GetComponent<HingeJoint2D>().enabled = false;
		}
	}
}
