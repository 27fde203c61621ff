/*
 * Pairs a gameplay object with the sequence index at which it is shown and active; both values are
 * serialized by Unity and exposed read-only.
 */
namespace EscapeEngine.Sequence
{
	using System;
	using UnityEngine;

	[Serializable]
	public class SequenceElement
	{
		public GameplayObject SequenceGameplayObject
		{
			get { return sequenceGameplayObject; }
		}

		public int SequenceIndex
		{
			get { return sequenceIndex; }
		}

		[SerializeField]
		private GameplayObject sequenceGameplayObject;

		[SerializeField]
		private int sequenceIndex;

		public SequenceElement(GameplayObject gpo, int index)
		{
			sequenceGameplayObject = gpo;
			sequenceIndex = index;
		}
	}
}
