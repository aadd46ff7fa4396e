using UnityEngine;
using Xunit;

public class SamplesTests
{
	[Fact]
	public void ITweenSamplesMoveAndRotate()
	{
		Play.Start("Samples");
		Vector3 position = Play.Find("MoveSample").transform.position;
		Quaternion rotation = Play.Find("RotateSample").transform.rotation;
		// The move sample is listed with an action ending in " tap", so it responds to a tap.
		Assert.EndsWith(" tap", Play.Listed("MoveSample"));

		// Both tweens are well under way after a second (at 2 s the ping-pong has brought MoveSample back near its start).
		Play.Do("wait 1");

		Vector3 moved = Play.Find("MoveSample").transform.position;
		// After one second it has gone 1 to 2 units along x; 2.01 leaves room for float rounding.
		Assert.InRange(moved.x - position.x, 1f, 2.01f);
		Assert.Equal(position.y, moved.y, 3);
		Assert.InRange(Quaternion.Angle(rotation, Play.Find("RotateSample").transform.rotation), 30f, 100f);
	}
}
