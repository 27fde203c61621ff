/*
 * Unity component that cycles a set of gameplay objects so that only those whose sequence index
 * matches the current one are visible and active. On Awake it builds a stepping strategy from
 * sequenceType, subscribes to every element's click event and, if activeOnStart is set, shows the
 * start index. Each click calls Next, which asks the strategy for the following index, updates
 * visibility and optionally plays a sound. Reset restores the start index and the strategy's own
 * state without touching visibility.
 */
namespace EscapeEngine.Sequence
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	using EscapeEngine;
	using EscapeEngine.Minigame;

	[Serializable]
	public class Sequence : MonoBehaviour, IResettable
	{
		[SerializeField]
		private int startSequenceIndex;
		[SerializeField]
		private SequenceType sequenceType;
		[SerializeField]
		private List<SequenceElement> sequenceElements = new List<SequenceElement>();
		[SerializeField]
		private bool activeOnStart = true;

		/// <summary>
		/// Stays -1 when activeOnStart is false, so the first Next with the ascending strategy
		/// lands on 0.
		/// </summary>
		private int _currentSequenceIndex = -1;

		private SequenceSwitchBehaviour _currentSequenceBehaviour;

		[HideInInspector]
		[SerializeField]
		private string playAudioName = string.Empty;

		private void Awake()
		{
			SwitchSeqiuenceBehaviour(sequenceType);
			SetupSequenceElemtnts();

			if (activeOnStart)
			{
				_currentSequenceIndex = startSequenceIndex;
				ActivateSequenceIndex(_currentSequenceIndex);
			}
		}

		private void SetupSequenceElemtnts()
		{
			for (int i = 0; i < sequenceElements.Count; i++)
			{
				SequenceElement se = sequenceElements[i];
				se.SequenceGameplayObject.OnGameplayObjectClickEvent += HandleOnSequenceElementClickEvent;
			}
		}

		public void SwitchSeqiuenceBehaviour(SequenceType newSequenceType)
		{
			// Skips rebuilding when the type is unchanged and a strategy exists, so a PingPong
			// strategy keeps its current direction.
			if (sequenceType == newSequenceType && _currentSequenceBehaviour != null)
				return;

			sequenceType = newSequenceType;

			switch (newSequenceType)
			{
				case SequenceType.Ascending:
					_currentSequenceBehaviour = new SequenceSwitchBehaviourAscending();
					break;

				case SequenceType.Descending:
					_currentSequenceBehaviour = new SequenceSwitchBehaviourDescending();
					break;

				case SequenceType.PingPong:
					_currentSequenceBehaviour = new SequenceSwitchBehaviourPingPong();
					break;
			}
		}

		private void HandleOnSequenceElementClickEvent(GameplayObject go)
		{
			Next();
		}

		public void ActivateSequenceIndex(int index)
		{
			for (int i = 0; i < sequenceElements.Count; i++)
			{
				SequenceElement se = sequenceElements[i];
				if (se.SequenceIndex == index)
				{
					se.SequenceGameplayObject.IsActive = true;
					se.SequenceGameplayObject.IsVisible = true;
					continue;
				}

				se.SequenceGameplayObject.IsActive = false;
				se.SequenceGameplayObject.IsVisible = false;
			}
		}

		public void Next()
		{
			// The strategy returns a position from 0 to Count-1 based only on the list size, which
			// is then matched against each element's SequenceIndex; for example, three elements
			// ascending give 0, 1, 2, 0.
			_currentSequenceIndex = _currentSequenceBehaviour.Next(sequenceElements, _currentSequenceIndex);

			ActivateSequenceIndex(_currentSequenceIndex);

			if (!string.IsNullOrEmpty(playAudioName))
				GameManager.Instance.AudioManager.PlaySound(playAudioName);
		}

		public void Reset()
		{
			// Visibility is left as it is; the next Next call steps onward from
			// startSequenceIndex.
			_currentSequenceIndex = startSequenceIndex;

			if (_currentSequenceBehaviour != null)
				_currentSequenceBehaviour.Reset();
		}
	}
}
