/*
 * Steps the index down by one and wraps below 0 to the last position; for example, with four
 * elements, 0 becomes 3.
 */
namespace EscapeEngine.Sequence
{
	using System.Collections.Generic;
	using UnityEngine;

	using EscapeEngine;

	public class SequenceSwitchBehaviourDescending : SequenceSwitchBehaviour
	{
		public override int Next(List<SequenceElement> elements, int currentIndex)
		{
			currentIndex--;

			if (currentIndex < 0)
				currentIndex = elements.Count - 1;

			return currentIndex;
		}
	}
}
