using System;
using System.IO;
using Xunit;

public class DOTweenDemoTests
{
	// Job 32: the demos move their targets on the game clock. Half a second in, both cubes are part way (eased) along
	// their relative (-2, 2, 0) move and the sequence's target part way up and along; at 2 s the cubes' yoyo is back
	// where it started while the sequence has ended its first pass (risen, slid +4, flattened).
	[Fact]
	public void DemosMoveTheirTargetsOnTheGameClock()
	{
		var r = new Runner("DOTweenDemo", TestSetup.Folder());
		Assert.Equal("(-1.0, 0.0, 0.0)\n(0.0, 0.0, 0.0)\n(-2.5, 1.5, 0.0)\n(-0.5, 1.5, 0.0)\n(1.8, 1.5, 0.0)\n(-1.0, 0.0, 0.0)\n(4.0, 2.0, 0.0)\n(1.0, 0.2, 1.0)",
			r.Run("show Basics.cubeA.position\nshow Sequences.target.position\nwait 0.5\nshow Basics.cubeA.position\nshow Basics.cubeB.position\n"
				+ "show Sequences.target.position\nwait 1.5\nshow Basics.cubeA.position\nshow Sequences.target.position\nshow Sequences.target.localScale"));
	}
}
