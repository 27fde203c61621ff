namespace EscapeEngine.Minigame
{
	/// <summary>
	/// Something a minigame puts back to its starting state.
	/// </summary>
	public interface IResettable
	{
		void Reset();
	}
}
