using System.Collections.Generic;
using Xunit;

public class StateMachineTests
{
	class Owner { public List<string> log = new List<string>(); }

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

		machine.Update();
		machine.ChangeState(a);
		machine.ChangeState(b);
		machine.Update();
		machine.FixedUpdate();
		Assert.Equal(new[] { "enter a", "exit a", "enter b", "execute b", "fixed b" }, owner.log);
		Assert.Same(a, machine.previousState);

		owner.log.Clear();
		machine.RevertState();
		Assert.Equal(new[] { "exit b", "enter a" }, owner.log);
		Assert.Same(a, machine.currentState);
		Assert.Same(b, machine.previousState);
		machine.RevertState();
		Assert.Same(b, machine.currentState);
	}
}
