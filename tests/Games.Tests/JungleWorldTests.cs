using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class JungleWorldTests
{
	readonly ITestOutputHelper log;
	public JungleWorldTests(ITestOutputHelper log) { this.log = log; }

	void Dump(List<string> output)
	{
		foreach (string l in output.Where(l => !l.Contains("Ripple") && !l.StartsWith("obj fish") && !l.StartsWith("working") && !l.StartsWith("obj Body")))
			log.WriteLine(" | " + l);
	}

	[Fact]
	public void ProbeMQ()
	{
		Dump(Play.Scene("JWMatchingQuantities", "wait 5", "tap 2/2", "wait 1", "tap 3/fishBody", "wait 2", "tap 2/2", "wait 1", "tap 2/fishBody", "wait 2",
			"tap 3/3", "wait 1", "tap 3/fishBody", "wait 2", "tap 8/8", "wait 1", "tap 8/fishBody", "wait 5", "list"));
		log.WriteLine("stars " + AGGameState.getStarCount());
	}
	[Fact]
	public void ProbeMP()
	{
		Dump(Play.Scene("JWMemoryPeacock", "wait 5", "tap O/CapitalLetter", "wait 1", "tap N/SmallLetter", "wait 2", "tap O/CapitalLetter", "wait 1", "tap O/SmallLetter", "wait 3",
			"tap N/CapitalLetter", "wait 1", "tap N/SmallLetter", "wait 5", "list"));
		log.WriteLine("stars " + AGGameState.getStarCount());
	}
	[Fact]
	public void ProbeRay()
	{
		Play.Scene("JWMemoryPeacock", "wait 5");
		GameObject o = GameObject.Find("O/CapitalLetter");
		Vector3 sp = Camera.main.WorldToScreenPoint(o.transform.position);
		log.WriteLine("screen " + sp);
		foreach (RaycastHit h in Physics.RaycastAll(Camera.main.ScreenPointToRay(sp)))
			log.WriteLine("hit " + h.collider.gameObject.name + " " + h.collider.bounds);
		Collider hb = GameObject.Find("HomeButton").collider;
		log.WriteLine("home " + hb.bounds + " " + hb.GetType());
	}
	[Fact]
	public void ProbeHS()
	{
		Dump(Play.Scene("JW_HideNSeek", "wait 5", "list"));
	}
}
