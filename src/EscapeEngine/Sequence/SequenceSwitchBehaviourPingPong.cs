/*
 * Bounces the index between the ends of the list, reversing at each end without repeating it: with
 * three elements, starting from 0, it yields 1, 2, 1, 0, 1.
 */
namespace EscapeEngine.Sequence
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	using EscapeEngine;

	public class SequenceSwitchBehaviourPingPong : SequenceSwitchBehaviour
	{
		/// <summary>
		/// Starts false, so the first step goes down, which from 0 immediately turns around to 1;
		/// Reset sets it back to false.
		/// </summary>
		private bool _isAscending;

		public override int Next(List<SequenceElement> elements, int currentIndex)
		{
			if (elements.Count < 2)
			{
				Debug.Log("WARNING! for sequence you need to set more than one elements");
				return 0;
			}

			if (_isAscending)
			{
				currentIndex++;

				if (currentIndex > elements.Count - 1)
				{
					_isAscending = false;
					currentIndex = elements.Count - 2;
				}

				return currentIndex;
			}

			currentIndex--;

			if (currentIndex < 0)
			{
				_isAscending = true;
				currentIndex = 1;
			}

			return currentIndex;
		}

		public override void Reset()
		{
			_isAscending = false;
		}
	}
}
