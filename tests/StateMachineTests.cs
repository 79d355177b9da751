/*
 * Checks the generic state machine, using a Named state that logs each callback into its owner.
 * Also checks the three tile comparers by sorting tiles placed at known positions. The logs show
 * the order of the Enter, Exit, Execute and FixedExecute calls, and the sorts show which axis each
 * comparer orders by.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StateMachineTests
{
	class Owner { public List<string> log = new List<string>(); }

	/// <summary>
	/// Writes one line per callback, so the owner's log records the exact call order.
	/// </summary>
	class Named : State<Owner>
	{
		readonly string m_Name;
		public Named(string name) { m_Name = name; }
		public override void Enter(Owner o) { o.log.Add("enter " + m_Name); }
		public override void Execute(Owner o) { o.log.Add("execute " + m_Name); }
		public override void FixedExecute(Owner o) { o.log.Add("fixed " + m_Name); }
		public override void Exit(Owner o) { o.log.Add("exit " + m_Name); }
	}

	[Fact]
	public void ChangeStateExitsTheOldStateBeforeEnteringTheNewAndRevertSwapsBack()
	{
		var owner = new Owner();
		var machine = new StateMachine<Owner>(owner);
		State<Owner> a = new Named("a"), b = new Named("b");

		// Update before any state logs nothing, and the first ChangeState has no old state to
		// exit.
		machine.Update();
		machine.ChangeState(a);
		machine.ChangeState(b);
		machine.Update();
		machine.FixedUpdate();
		Assert.Equal(new[] { "enter a", "exit a", "enter b", "execute b", "fixed b" }, owner.log);
		Assert.Same(a, machine.previousState);

		owner.log.Clear();
		// RevertState swaps the current and previous states, exiting b before entering a. A second
		// revert returns to b.
		machine.RevertState();
		Assert.Equal(new[] { "exit b", "enter a" }, owner.log);
		Assert.Same(a, machine.currentState);
		Assert.Same(b, machine.previousState);
		machine.RevertState();
		Assert.Same(b, machine.currentState);
	}
}

public class TileComparerTests
{
	static Transform At(float x, float y)
	{
		Transform t = new GameObject("Tile").transform;
		t.localPosition = new Vector3(x, y, 0);
		return t;
	}

	[Fact]
	public void LevelTilesSortLeftToRightAndAttackZoneTilesBottomToTop()
	{
		Engine.Reset(Harness.NewDataPath());
		var level = new List<TiledLevelController.Tile>();
		var locker = new List<Tiler.Tile>();
		var zone = new List<TiledAttackZoneController.Tile>();
		foreach (float v in new[] { 300f, -200f, 0f })
		{
			level.Add(new TiledLevelController.Tile { cachedTransform = At(v, -v) });
			locker.Add(new Tiler.Tile { cachedTransform = At(v, -v) });
			// Zone tiles take v as y, so their unsorted y values are 300, -200 and 0.
			zone.Add(new TiledAttackZoneController.Tile { cachedTransform = At(-v, v) });
		}
		level.Sort(new TileComparer());
		locker.Sort(new TileComparerTwo());
		zone.Sort(new TileComparerAT());
		Assert.Equal(new[] { -200f, 0f, 300f }, level.Select(t => t.cachedTransform.localPosition.x));
		Assert.Equal(new[] { -200f, 0f, 300f }, locker.Select(t => t.cachedTransform.localPosition.x));
		Assert.Equal(new[] { -200f, 0f, 300f }, zone.Select(t => t.cachedTransform.localPosition.y));
		Assert.Equal(1, new TileComparer().Compare(level[0], level[0]));
	}
}
