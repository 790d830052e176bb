/*
 * Checks how a level's chain pays out, winds in, snaps and breaks by loading Level1 through
 * Program.Start and then calling ChainController, Chain and Engine.Frame directly. xUnit builds a
 * new instance for each Fact, so every test starts from a freshly built scene whose first frame
 * has already run. The Engine collection keeps these tests from running in parallel with
 * PlayerTests, since both use the static Engine state. The joint counts assume an intact chain of
 * eight links shows nine enabled joints: each link's first joint plus the last link's second.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The chain of a level, steered through ChainController as a level's script does.
[Collection("Engine")]
public class ChainTests {
	Chain chain;
	ChainController controller;
	Rigidbody2D a, b;

	public ChainTests() {
		Program.Start("Level1");
		chain = GameObject.Find("Chain").GetComponent<Chain>();
		controller = new ChainController(chain);
		a = chain.A.GetComponent<Rigidbody2D>();
		b = chain.B.GetComponent<Rigidbody2D>();
	}

	/// <summary>
	/// Flattens both joints of every link, in link order, into their enabled flags and drops the
	/// joints that are null, so the counts below start from nine.
	/// </summary>
	bool[] Joints() => chain.links.SelectMany(link => new[] { link.hingleJoint_1, link.hingleJoint_2 }).Where(joint => joint != null).Select(joint => joint.enabled).ToArray();

	// 45 a second pays out three quarters of a link a frame; -60 then winds in one link.
	[Fact]
	public void PaysOutAndWindsInAtA() {
		LinkInfo first = chain.links[0];
		controller.coilASpeed = 45;
		Engine.Frame();
		LinkInfo paidOut = chain.links[0];
		// Paying out at A inserts the new link at index 0, hung on anchor A, and the former first
		// link now hangs from the new one.
		Assert.Equal(9, chain.links.Count);
		Assert.Same(a, paidOut.hingleJoint_1.connectedBody);
		Assert.Same(paidOut.rb2D, first.hingleJoint_1.connectedBody);
		// Winding in at A removes that same link, destroys its object and hangs the former first
		// link back on A.
		controller.coilASpeed = -60;
		Engine.Frame();
		Assert.Equal(8, chain.links.Count);
		Assert.DoesNotContain(paidOut, chain.links);
		Assert.DoesNotContain(paidOut.obj, Engine.objects);
		Assert.Same(a, first.hingleJoint_1.connectedBody);
	}

	[Fact]
	public void PaysOutAndWindsInAtB() {
		// At B the new link is appended at index 8, and it takes over the old last link's second
		// joint to hold B.
		LinkInfo last = chain.links[7];
		controller.coilBSpeed = 45;
		Engine.Frame();
		LinkInfo paidOut = chain.links[8];
		Assert.Null(last.hingleJoint_2);
		Assert.Same(last.rb2D, paidOut.hingleJoint_1.connectedBody);
		Assert.Same(b, paidOut.hingleJoint_2.connectedBody);
		controller.coilBSpeed = -60;
		Engine.Frame();
		Assert.Equal(8, chain.links.Count);
		Assert.DoesNotContain(paidOut, chain.links);
		Assert.DoesNotContain(paidOut.obj, Engine.objects);
		Assert.Same(b, last.hingleJoint_2.connectedBody);
	}

	[Fact]
	public void SnapsOffEachEnd() {
		// Each snap disables one end joint, so the enabled count drops from nine to eight, then to
		// seven.
		controller.snapOffA();
		Assert.False(chain.links[0].hingleJoint_1.enabled);
		Assert.Equal(8, Joints().Count(on => on));
		controller.snapOffB();
		Assert.False(chain.links[7].hingleJoint_2.enabled);
		Assert.Equal(7, Joints().Count(on => on));
	}

	[Fact]
	public void CutsOnlyALink() {
		// Cutting an anchor object leaves every joint on, while cutting link 3 turns off only that
		// link's first joint.
		Chain.CutMe(chain.A);
		Assert.All(Joints(), Assert.True);
		Chain.CutMe(chain.links[3].obj);
		Assert.False(chain.links[3].hingleJoint_1.enabled);
		Assert.Equal(8, Joints().Count(on => on));
	}

	[Fact]
	public void BreaksAJointPulledTooFar() {
		// B moves from x 2 to x 20, and one frame is expected to break only the last link's joint
		// to B.
		chain.B.transform.position = new Vector3(20, 3, 0);
		Engine.Frame();
		Assert.False(chain.links[7].hingleJoint_2.enabled);
		Assert.Equal(8, Joints().Count(on => on));
	}
}
