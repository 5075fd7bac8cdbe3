// The rules under the stage select's scrolling: the flick input, the state machine and the loop values.
using UnityEngine;
using Xunit;

/// <summary>
/// Runs ExtInput, StateManager and Utils frame by frame after Engine.Reset. Frame sets the pointer
/// at y 300, steps the engine and only then calls input.Update, so the input reads the frame's new
/// pointer.
/// </summary>
public class ScrollRulesTests {

	ExtInput input = new ExtInput ();

	void Frame (float x, bool pressed) {
		Engine.SetPointer (new Vector2 (x, 300), pressed);
		Engine.Step ();
		input.Update ();
	}

	[Fact]
	public void AFlickGoesOnAfterReleaseSlowsAndStops () {
		Engine.Reset ();
		Frame (500, true);
		Frame (540, true);
		// vectorCurrent is the change per frame: 540 − 500 = 40. The release frame still gives 600
		// − 540 = 60, and then the value decays until IsMoving is false within 200 frames.
		Assert.Equal (new Vector2 (40, 0), input.vectorCurrent);
		Frame (600, false);
		Assert.Equal (new Vector2 (60, 0), input.vectorCurrent);
		Frame (600, false);
		Assert.True (input.IsMoving ());
		Assert.True (input.vectorCurrent.x < 60);
		for (int i = 0; i < 200; i++) {
			Frame (600, false);
		}
		Assert.False (input.IsMoving ());
	}

	[Fact]
	public void ANewTouchStopsTheFlickAndReverseKeepsATenth () {
		Engine.Reset ();
		Frame (500, true);
		Frame (550, true);
		Frame (600, false);
		Frame (600, false);
		Assert.True (input.IsMoving ());
		// A new press stops the flick at once.
		Frame (300, true);
		Assert.False (input.IsMoving ());
		Frame (350, true);
		// The last change is +50, and ReverseVector leaves −5: reversed and a tenth of it.
		input.ReverseVector ();
		Assert.Equal (new Vector2 (-5, 0), input.vectorCurrent);
	}

	enum State { None, Begin, Main }

	[Fact]
	public void AStateChangesOnTheNextUpdateAndCountsItsOwnTime () {
		Engine.Reset ();
		StateManager<State> state = new StateManager<State> ();
		state.Goto (State.Begin);
		Assert.Equal (State.None, state.Current ());
		Assert.Equal (State.Begin, state.Update ());
		Assert.True (state.IsFirst ());
		Engine.Step ();
		state.Update ();
		Assert.False (state.IsFirst ());
		Assert.Equal (0.1f, state.GetRateInDuration (0.2f), 3);
		state.Push (State.Main);
		state.PopReturn ();
		Assert.Equal (State.Main, state.Update ());
		Assert.Equal (0, state.GetTime ());
	}

	[Fact]
	public void LoopValuesRunAsATriangleAndWrap () {
		// With period 1 the value runs as a triangle: 0 gives −1, 0.5 gives 1 and 0.75 gives 0.
		Assert.Equal (-1f, Utils.CalcReverseLoopValue (0f, 1f), 3);
		Assert.Equal (1f, Utils.CalcReverseLoopValue (0.5f, 1f), 3);
		Assert.Equal (0f, Utils.CalcReverseLoopValue (0.75f, 1f), 3);
		Engine.Reset ();
		Engine.Step ();
		// From 0.09, one step wraps past 0.1 to 0.01, so the step here is 0.02.
		Assert.Equal (0.01f, Utils.UpdateLoopTime (0.09f, 0.1f), 3);
	}
}
