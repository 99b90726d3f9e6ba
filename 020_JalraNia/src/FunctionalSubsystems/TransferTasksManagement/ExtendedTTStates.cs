using System;

namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
	/// <summary>
	/// One shared instance of each extended transfer task state.
	/// </summary>
	public static class ExtendedTTStates
	{
		public static readonly Waiting Waiting = new Waiting();

		public static readonly Connecting Connecting = new Connecting();

		public static readonly WaitingForStream WaitingForStream = new WaitingForStream();

		public static readonly EvaluatingStreamSize EvaluatingStreamSize = new EvaluatingStreamSize();

		public static readonly Transfering Transfering = new Transfering();

		public static readonly Stopped Stopped = new Stopped();

		public static readonly Completed Completed = new Completed();
	}

	[Serializable]
	public class Waiting : ExtendedTTState
	{
		public void Accept(ExtendedTTStateVisitor visitor) { visitor.Visit(this); }
	}

	[Serializable]
	public class Connecting : ExtendedTTState
	{
		public void Accept(ExtendedTTStateVisitor visitor) { visitor.Visit(this); }
	}

	[Serializable]
	public class WaitingForStream : ExtendedTTState
	{
		public void Accept(ExtendedTTStateVisitor visitor) { visitor.Visit(this); }
	}

	[Serializable]
	public class EvaluatingStreamSize : ExtendedTTState
	{
		public void Accept(ExtendedTTStateVisitor visitor) { visitor.Visit(this); }
	}

	[Serializable]
	public class Transfering : ExtendedTTState
	{
		public void Accept(ExtendedTTStateVisitor visitor) { visitor.Visit(this); }
	}

	[Serializable]
	public class Stopped : ExtendedTTState
	{
		public void Accept(ExtendedTTStateVisitor visitor) { visitor.Visit(this); }
	}

	[Serializable]
	public class Completed : ExtendedTTState
	{
		public void Accept(ExtendedTTStateVisitor visitor) { visitor.Visit(this); }
	}
}
