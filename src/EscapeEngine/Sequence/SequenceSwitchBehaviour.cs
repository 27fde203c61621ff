/*
 * Base strategy that picks the next sequence index; Reset does nothing unless a subclass keeps
 * state.
 */
namespace EscapeEngine.Sequence
{
	using System.Collections.Generic;

	using EscapeEngine.Minigame;

	public abstract class SequenceSwitchBehaviour : IResettable
	{
		public abstract int Next(List<SequenceElement> elements, int currentIndex);

		public virtual void Reset()
		{

		}
	}
}
