/*
 * Steps the index up by one and wraps past the last position to 0; for example, with four
 * elements, 3 becomes 0.
 */
namespace EscapeEngine.Sequence
{
	using System.Collections.Generic;
	using UnityEngine;

	using EscapeEngine;

	public class SequenceSwitchBehaviourAscending : SequenceSwitchBehaviour
	{
		public override int Next(List<SequenceElement> elements, int currentIndex)
		{
			currentIndex++;

			if (currentIndex > elements.Count - 1)
				currentIndex = 0;

			return currentIndex;
		}
	}
}
